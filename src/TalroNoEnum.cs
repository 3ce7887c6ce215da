using System.Linq;

namespace user
{
    /// <summary>
    /// No explicit values are given, so each member's number is its position. Inserting or
    /// reordering members renumbers every later one, and stored or transmitted numeric values then
    /// point to the wrong action.
    /// </summary>
    public enum AuditAction
    {
        Publish_Team_Folder,
        Edit_Team_Folder,
        Add_Guest_User,
        Resend_Share_Email,
        Stop_Sharing,
        Start_Sharing,
        Add_User,
        Add_Group,
        Edit_Group,
        Delete_Group,
        Edit_Delegate_Admin_List,
        Unpublish_Team_Folder,
        Delete_User,
        Delete_Guest_User,
        Create_Versioned_Folder,
        Attach_Cloud_Storage,
        Attach_Local_Storage,
        Enable_Public_Link,
        Disable_Public_Link,
        Login_Failed,
        Client_Login_Failed,
        add_whitelist_entry,
        delete_whitelist_entry,
        ad_setting_change,
        add_nocache_user,
        delete_nocache_user,
        download_share_file,
        Login_Success,
        Client_Login_Success,
        Attach_Storage,
        Detach_Storage,
        Sop_Sync
    };
    public enum CurrentStage
    {
        FolderScan,
        FullScan,
        Sleeping,
        FullScanStartOnce
    };
    /// <summary>
    /// Values are positional. New codes must be added at the end, or the numbers of existing codes
    /// shift. SUCCESS also lives in this enum, so a reason value alone does not always mean a
    /// failure.
    /// </summary>
    public enum FAILED_REASON
    {
        TOKEN_NULL,
        INFO_NULL,
        USERID_NULL,
        DIR_ALREADY_EXIST,
        SAME_NAME_FILE_EXIST,
        FOLDER_NOT_EMPTY,
        STORAGE_ACCT_ALREADY_EXIST,
        STORAGE_ACCT_NEW_FAILED,
        STORAGE_ACCT_NO_ACCT,
        AUTH_FAILED,
        SHARE_ALREADY_EXIST,
        SHARE_DOESNT_EXIST,
        NOT_SAME_DOMAIN,
        ACCESS_DENIED,
        ACCESS_DENIED_READ,
        ACCESS_DENIED_WRITE,
        ACCESS_DENIED_DELETE,
        NOT_FOUND,
        PUT_NAMEDVALUE_FAILED,
        FIRSTNAME_REQUIRED,
        LASTNAME_REQUIRED,
        EMAIL_REQUIRED,
        PASSWORD_REQUIRED,
        STORAGE_NULL,
        DOMAIN_NULL,
        ENDPOINT_NULL,
        PATTERN_TOO_GENERIC,
        NAME_ALREADY_EXIST,
        INVALID_TOKEN,
        INVALID_TOKEN_EXPIRED,
        REACH_USER_PLAN_FULLCOUNT,
        USER_PLAN_NOT_FOUND,
        TOO_MANY_FILES,
        CANT_DELETE_PUBLIC_FOLDER,
        CANT_RENAME_PUBLIC_FOLDER,
        PAYMENT_PROFILE_NOT_ACTIVE,
        EMAIL_ALREADY_EXIST,
        CANT_DELETE_SYSTEM_FOLDER,
        CANT_RENAME_SPECIAL_FOLDER,
        UNKNOWN_REASON,

        /// <summary>
        /// Destination is not available
        /// </summary>
        DESTINATION_NOT_AVAIL,

        /// <summary>
        /// The request needs to be done via Site Server. Used for the ability that talrono needs to route the request to SS.
        /// </summary>
        NEED_PROXY_FOR_ME,

        /// <summary>
        /// Path is not appropriate
        /// </summary>
        INVALID_PATH,

        MISSING_ACCESS_POINT,

        /// <summary>
        ///  CantDelete Special System Folder
        /// </summary>
        CANT_DELETE_SPECIAL_SYS_FOLDER,

        CANT_SHARE_TO_YOURSELF,

        CANT_ACCESS_SHARE_FOLDER_WITHOUT_AUTHENTICATION,

        /// <summary>
        /// Write to Public Folder - access denied for Guest User
        /// </summary>
        GUEST_USER_WRITE_ACCESS_DENIED,

        /// <summary>
        /// IT - team edit
        /// </summary>
        THIS_DIR_IS_READ_ONLY,

        EXCEED_QUOTA,

        /// <summary>
        /// You cannot publish a Team Folder to a Shared Item.
        /// </summary>
        CANT_TEAMFOLDER_A_SHARED_ITEM,

        /// <summary>
        /// You cannot share a Guest Item.
        /// </summary>
        CANT_SHARE_A_SHARED_ITEM,

        /*
         * When user selected the personal plan with a storage quota of 1G, they can add at least one more user to their account.
         * If they select enough 1 plan or professional plan, they are able to have three or more users. So, for this case, 
         * I also request to add an email "You can only add up to 3 users for a 1G personal account. The extra users can only join if your account is upgraded."
         */
        TEAM_USER_PLAN_NEEDTO_GREATER_3,
        ACCESS_DENIED_SUSPENDED,
        ACCESS_DENIED_NOT_IN_WHITE_LIST,
        ACCESS_DENIED_DELETED,
        /// <summary>
        /// Client support is needed for requested operations
        /// </summary>
        NEED_CLIENT_SUPPOT,
        /// <summary>
        /// No explicit values here either, so codes declared after the block comment keep counting
        /// by position from the members above.
        /// </summary>
        CONTINUE_NEEDED,

        /*
         * the request operation ot restore not allowed
         */
        OPERATION_NOT_ALLOWED,
        OPERATION_NOT_ALLOWED_AS_TEAM_FOLDER,
        OPERATION_NOT_ALLOWED_AS_SHARE_FOLDER,
        OPERATION_NOT_ALLOWED_AS_SHARE_FILE,
        USER_NOT_FOUND,
        STORAGE_CONFIG_NOT_COMPLETED,
        NEXT_AUTHENTICATOR,
        SUCCESS,
        TIMED_OUT,
        BAD_RESPONSE,
        PRODUCT_TYPE_NOT_FOUND,
        INVALID_VERSION_FORMAT,

        /// <summary>
        /// The session token has expired and this can be used as a hint for the client to renew the session token and ask for token from a different portal if necessary
        /// </summary>
        SESSION_TOKEN_EXPIRED

    };

    /// <summary>
    /// Positional as well. FSOT_UNKNOWN is 0, so it is the default for any field of this type that
    /// was never set.
    /// </summary>
    public enum FileSysObjectType
    {
        FSOT_UNKNOWN,
        FSOT_HOME_ROOT,
        FSOT_HOME_FOLDER,
        FSOT_HOME_FILE,
        FSOT_TEAM_FOLDER,
        FSOT_LOCAL_FOLDER,
        FSOT_SHARE_FOLDER,
        FSOT_SHARE_ROOT,
        FSOT_SHARE_FILE,
        FSOT_FILE,
        FSOT_MOUNTED_FOLDER
    };

    public enum FileSysOperationType
    {
        updatedescription,
        addcomment,
        createdir,
        updatefile,
        deletefile,
        deletefolder,
        rename,
        deleteuser,
        movefile,
        movefolderfiles,
        copyfolderfiles,
        /// <summary>
        /// Members are lowercase, so their names can be used directly as operation names in text
        /// form.
        /// </summary>
        restore
    };


    /// <summary>
    /// The mobile device type. The client can pass this parameter if you are a mobile client
    /// </summary>
    public enum MOBILE_DEVICE
    {
        /// <summary>
        /// ios
        /// </summary>
        ios,
        /// <summary>
        /// android
        /// </summary>
        android,
        /// <summary>
        /// wphone
        /// </summary>
        wphone,
        /// <summary>
        /// winrt
        /// </summary>
        winrt,
        /// <summary>
        /// unknown
        /// </summary>
        unknown,
        /// <summary>
        /// Windows OS
        /// </summary>
        windows,
        /// <summary>
        /// Mac 
        /// </summary>
        mac,
        /// <summary>
        /// Linux
        /// </summary>
        linux,
        /// <summary>
        /// browser
        /// </summary>
        browser,
        /// <summary>
        /// IE
        /// </summary>
        ie,
        /// <summary>
        /// Firefox
        /// </summary>
        firefox,
        /// <summary>
        /// Chrome
        /// </summary>
        chrome,
        /// <summary>
        /// Safari
        /// </summary>
        safari
    }


    /// <summary>
    /// NEXT STEP enum is for what the Client should do next
    /// </summary>
    /// <remarks>
    /// NEXT STEP enum is for what the Client should do next. The value can be failed, formupload, alternateurl and buildrequest.
    /// </remarks>
    public enum NEXT_STEP
    {
        /// <summary>
        /// failed
        /// </summary>
        /// <remarks>For this case, Client can stop current API call.The returned message, also has a reason</remarks>
        failed,
        /// <summary>
        /// The Client can do a pure http form (multipart equivalent) based upload to Site Server
        /// </summary>
        /// <remarks>
        /// The Client can do a pure http form (multipart equivalent) based upload to Site Server
        /// </remarks>
        formupload,
        /// <summary>
        /// The Client can do a form-based upload with the alternate URL (alternateurl) and the exact set of form post parameters to Site Server
        /// </summary>
        /// <remarks>
        /// The Client can do a form-based upload with the alternate URL (alternateurl) and the exact set of form post parameters to Site Server
        /// </remarks>
        alternateurl,
        /// <summary>
        /// For this case, server can't build the callback request on behalf of the caller, Et. it asks the client to build the step2 callback with the same URL as alternateurl
        /// </summary>
        /// <remarks>
        /// For this case, server can't build the callback request on behalf of the caller, Et. it asks the client to build the step2 callback with the same URL as alternateurl
        /// </remarks>
        buildrequest,
        /// <summary>
        /// Unlike the members around it, this one has no description.
        /// </summary>
        putformupload,
        /// <summary>
        /// The Client just speicify the same etag file name in order to  copy previous file for Site Server.
        /// </summary>
        /// <remarks>
        /// The Client just speicify the same etag file name in order to copy previous file for Site Server.
        /// </remarks>
        sameetagcopydone
    }


    /// <summary>
    /// ProductEdition is to get the user's product edition
    /// </summary>
    /// <remarks>
    /// ProductEdition is to get the user's product edition, "star, prof, prem, team.
    /// </remarks>
    public enum ProductEdition
    {
        /// <summary>
        /// star
        /// </summary>
        star,
        /// <summary>
        /// prof
        /// </summary>
        prof,
        /// <summary>
        /// prem
        /// </summary>
        prem,
        /// <summary>
        /// team
        /// </summary>
        team
    }
}
