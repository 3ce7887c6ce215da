/*
 * Turns file, tenant, user, storage and node administration calls into HTTP requests against
 * UserEndPoint, and returns each reply as a user.Result subtype. Path-style operations put their
 * arguments in x_glad_* instance fields and send GET, PUT or DELETE with no body. All other
 * operations serialize their arguments into an XML document whose root element is named after the
 * operation, then POST it. RequestService is the single path every call goes through: it builds
 * the request, runs AddHeaders when permission is required, writes the body and reads the whole
 * reply. It then parses the reply as JSON, XML or text into the result object, so transport and
 * parse failures come back as Success false with a Reason. JsonLogin can also leave branding id
 * and date values on the instance.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace GCEAutomation
{
    /// <summary>
    /// Public operations follow one of two shapes. Some set instance fields and call RequestService
    /// with only a method name and verb. Others build an XML body in a MemoryStream and POST it.
    /// Errors raised while building a body, such as bad Base64 or a null passed to ToString, reach
    /// the caller as exceptions. Errors raised inside RequestService reach the caller as a failed
    /// Result.
    /// </summary>
    public class WcfClientLibGCE2 : WcfClientLibBase
    {
        /// <summary>
        /// These are lowercase literals written as element text for every boolean argument and for
        /// x_glad_copyonly. A flag is therefore always sent as either true or false, never as an
        /// empty element.
        /// </summary>
        protected const string TRUE = "true";
        protected const string FALSE = "false";
        /// <summary>
        /// RequestService uses this as the Reason when a JSON reply decodes to null instead of an
        /// object.
        /// </summary>
        private const string JSONISNULLERROR = "JSON Object NULL";

        /// <summary>
        /// RequestService sends each member name verbatim as the HTTP method through ToString. Each
        /// name must therefore match an HTTP verb exactly, and renaming a member changes the verb
        /// on the wire.
        /// </summary>
        enum RequestType
        {
            GET,
            POST,
            PUT,
            DELETE,
        };

        /// <summary>
        /// This selects how RequestService reads the reply. JSON becomes a dictionary passed to
        /// FromJson. XML is loaded into an XmlDocument passed to FromXML. TEXT is loaded as XML,
        /// and the text of its first node goes into Context.
        /// </summary>
        enum ResponseType
        {
            JSON,
            XML,
            TEXT,
        };

        /* DIR */
        public user.DirResult Dir(string Path)
        {
            // The path travels through instance state rather than through a request body.
            // RequestService sends this GET with no content at all.
            x_glad_altpath = Path;
            return RequestService<user.DirResult>("jsondir", WcfClientLibGCE2.RequestType.GET);
        }

        public user.Result MkDir(string Path)
        {
            // This uses the same jsondir name as Dir, but with PUT. Because no content is passed,
            // RequestService sets ContentLength to 0 before asking for the response.
            x_glad_altpath = Path;
            return RequestService<user.Result>("jsondir", WcfClientLibGCE2.RequestType.PUT);
        }

        public user.Result RmDir(string Path)
        {
            // This is a DELETE on jsondir. RequestService neither writes a body nor sets
            // ContentLength for DELETE, because only POST and PUT enter its body branch.
            x_glad_altpath = Path;
            return RequestService<user.Result>("jsondir", WcfClientLibGCE2.RequestType.DELETE);
        }

        /* FILE */
        public user.Result DeleteFile(string Path)
        {
            // This has the same DELETE-with-no-body form as RmDir, but targets jsonfile instead of
            // jsondir.
            x_glad_altpath = Path;
            return RequestService<user.Result>("jsonfile", WcfClientLibGCE2.RequestType.DELETE);
        }

        /// <summary>
        /// RenameFile and CopyFile call the same jsonmove endpoint and differ only in
        /// x_glad_copyonly: FALSE here, TRUE in CopyFile. All three fields are assigned before the
        /// call, because RequestService receives only the method name and verb, not these
        /// arguments.
        /// </summary>
        public user.Result RenameFile(string Path, string NewName)
        {
            x_glad_altpath = Path;                                          /* Alternative Browsing Path */
            x_glad_newname = NewName;
            x_glad_copyonly = WcfClientLibGCE2.FALSE;
            return RequestService<user.Result>("jsonmove", WcfClientLibGCE2.RequestType.PUT);
        }

        /// <summary>
        /// This matches RenameFile line for line except that x_glad_copyonly is TRUE. That flag is
        /// the only thing that tells jsonmove to copy instead of move.
        /// </summary>
        public user.Result CopyFile(string Path, string NewName)
        {
            x_glad_altpath = Path;                                          /* Alternative Browsing Path */
            x_glad_newname = NewName;
            x_glad_copyonly = WcfClientLibGCE2.TRUE;
            return RequestService<user.Result>("jsonmove", WcfClientLibGCE2.RequestType.PUT);
        }

        /// <summary>
        /// This is the folder counterpart of RenameFile: jsonmovefolderfiles with the copy flag set
        /// to FALSE.
        /// </summary>
        public user.Result RenameFolder(string Path, string NewName)
        {
            x_glad_altpath = Path;                                          /* Alternative Browsing Path */
            x_glad_newname = NewName;
            x_glad_copyonly = WcfClientLibGCE2.FALSE;
            return RequestService<user.Result>("jsonmovefolderfiles", WcfClientLibGCE2.RequestType.PUT);
        }

        /// <summary>
        /// This is the folder counterpart of CopyFile: jsonmovefolderfiles with the copy flag set
        /// to TRUE.
        /// </summary>
        public user.Result CopyFolder(string Path, string NewName)
        {
            x_glad_altpath = Path;                                          /* Alternative Browsing Path */
            x_glad_newname = NewName;
            x_glad_copyonly = WcfClientLibGCE2.TRUE;
            return RequestService<user.Result>("jsonmovefolderfiles", WcfClientLibGCE2.RequestType.PUT);
        }

        /* USED INTERNAL */
        public user.Result RealRenameFile(string Path, string NewName)
        {
            // Unlike RenameFile, this method does not assign x_glad_copyonly, and it targets the
            // separate jsonrename endpoint with a PUT.
            x_glad_altpath = Path;
            x_glad_newname = NewName;
            return RequestService<user.Result>("jsonrename", WcfClientLibGCE2.RequestType.PUT);
        }

        /* DOWNLOAD / UPLOAD */
        public user.DownloadResult CreateDownloadSession(string Path)
        {
            // A GET on jsonsession is parsed into a DownloadResult, while CreateUploadSession
            // sends a PUT to the same method name.
            x_glad_altpath = Path;
            return RequestService<user.DownloadResult>("jsonsession", WcfClientLibGCE2.RequestType.GET);
        }

        public user.Result CreateUploadSession(string Path)
        {
            // This is a PUT on jsonsession with no body, so ContentLength 0 is sent, and the reply
            // is parsed as a plain Result.
            x_glad_altpath = Path;
            return RequestService<user.Result>("jsonsession", WcfClientLibGCE2.RequestType.PUT);
        }

        /// <summary>
        /// This is a plain get and set over _loggedInUserDomainId. Assigning it sends nothing to
        /// the server.
        /// </summary>
        public System.Guid LoggedInUserDomainId
        {
            get { return _loggedInUserDomainId; }
            set { _loggedInUserDomainId = value; }
        }

        //Diagnostic API
        public string HelloWorld()
        {
            // This is sent as a GET with no body and parsed as TEXT, so the reply must be an XML
            // document whose first node's text becomes Context. Only Context is returned, so the
            // caller cannot see the Reason that RequestService sets on failure.
            user.Result userResult = RequestService<user.Result>("helloworld", WcfClientLibGCE2.RequestType.GET, null, true, WcfClientLibGCE2.ResponseType.TEXT);
            return userResult.Context;
        }

        public user.WebRawTicketResult GetWebRawTicket(string Uri)
        {
            // Despite its name, this string receives an XML document. That matches the
            // application/xml content type RequestService puts on every request.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                // A UTF8Encoding built with no arguments emits no byte order mark. The text read
                // back therefore starts directly with the XML declaration, with no stray BOM
                // character carried into the body.
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                // This produces a root element named after the operation in the defaultns
                // namespace, with one child per argument, e.g. a GetRawWebAppTicket element
                // holding a Uri element. A null or empty Uri becomes an empty Uri element rather
                // than an exception.
                xmlWriter.WriteStartElement("GetRawWebAppTicket", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("Uri", Uri);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                // The writer buffers its output, so Flush must run before the stream is rewound
                // and read. Otherwise ReadToEnd would see a truncated document.
                xmlWriter.Flush();

                // Writing leaves the position at the end of the stream. Without this rewind,
                // ReadToEnd would return an empty string and an empty body would be posted.
                strm.Seek(0, SeekOrigin.Begin);

                // Disposing the reader also closes the MemoryStream, and the outer using then
                // disposes it a second time, which a MemoryStream accepts. The string is already
                // captured by that point.
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }
            // This POSTs the XML body with headers added, and decodes the JSON reply into a
            // WebRawTicketResult.
            return RequestService<user.WebRawTicketResult>("getwebappticket", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        /// <summary>
        /// The username and password go into the XML body. A long enough brandIdStr also stores
        /// branding values on the instance before the request is sent.
        /// </summary>
        public user.LoginResult JsonLogin(string username, string password, string brandIdStr = null)
        {
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("JsonLogin", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("username", username);
                xmlWriter.WriteElementString("password", password);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);

                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // Branding is tried only when brandIdStr is longer than five characters. For example,
            // a six-character id proceeds, while a five-character or null id skips branding
            // entirely.
            if ((brandIdStr != null) && (brandIdStr.Length > 5))
            {
                // The UTC timestamp is taken once and used both as hash input and as x_glad_date,
                // so the two always carry the same text.
                string dateStr = GetDateStr();
                string brandStr = GetBrandingStr(username, password, dateStr, brandIdStr);
                // GetBrandingStr returns null when the username, password, date or id is empty.
                // Empty credentials therefore skip branding even with a long id. The hash itself
                // is only tested for emptiness at this point.
                if (!string.IsNullOrEmpty(brandStr))
                {
                    // These assignments are not undone by this method, so the values stay on the
                    // instance for later requests made through the same object.
                    x_glad_brandingid = brandIdStr;
                    x_glad_date = dateStr;
                }
            }

            // The same jsonlogin POST is sent whether or not branding was applied. Because
            // RequiredPermission is true, AddHeaders runs for the login call too.
            return RequestService<user.LoginResult>("jsonlogin", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.QueryUserResult JsonQueryUserInformation(System.Guid UserGuid)
        {
            // This is the same write, flush, rewind and read sequence as the other POST builders,
            // with a single UserGuid child.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("JsonQueryUserInformation", WcfClientLibBase.defaultns);
                // Guid.ToString() uses the default D format, five hyphen-separated groups of hex
                // digits, and that text is the element's content.
                xmlWriter.WriteElementString("UserGuid", UserGuid.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);

                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a QueryUserResult.
            return RequestService<user.QueryUserResult>("jsonqueryuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.SingleUserResult JsonQueryUserByEmail(string email)
        {
            // This builds a single-child body keyed by Email and POSTs it to jsonqueryuserbyemail.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("JsonQueryUserByEmail", WcfClientLibBase.defaultns);
                // A null or empty email writes an empty Email element. No client-side format check
                // is made.
                xmlWriter.WriteElementString("Email", email);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.SingleUserResult>("jsonqueryuserbyemail", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DeleteTenant(System.Guid TenantId)
        {
            // This builds a body holding only the tenant id and POSTs it to jsondeletetenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("DeleteTenant", WcfClientLibBase.defaultns);
                // The id is sent in Guid D format as element text. Passing the same id twice
                // simply sends the same request twice.
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is parsed as a plain Result, so only Success, Reason and Context come
            // back.
            return RequestService<user.Result>("jsondeletetenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetTenantAdminRights(System.Guid TenantId, bool TeamAttachExternalStorage, bool TeamEditLDAPSetting,
                                                bool TeamViewGroupPolicy, bool TeamEditAdminInfo,bool TeamEditBranding)
        {
            // This body always has exactly six children in fixed order: TenantId, then the five
            // flags. Every flag is written as TRUE or FALSE, so none is ever omitted.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("SetTenantAdminRights", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // Each if/else pair below writes the same element name with one of the two
                // literals. Swapping the branches would invert the right that is sent.
                if (TeamAttachExternalStorage)
                {
                    xmlWriter.WriteElementString("TeamAttachExternalStorage", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamAttachExternalStorage", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditLDAPSetting)
                {
                    xmlWriter.WriteElementString("TeamEditLDAPSetting", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditLDAPSetting", WcfClientLibGCE2.FALSE);
                }

                if (TeamViewGroupPolicy)
                {
                    xmlWriter.WriteElementString("TeamViewGroupPolicy", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamViewGroupPolicy", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditAdminInfo)
                {
                    xmlWriter.WriteElementString("TeamEditAdminInfo", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditAdminInfo", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditBranding)
                {
                    xmlWriter.WriteElementString("TeamEditBranding", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditBranding", WcfClientLibGCE2.FALSE);
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is parsed into user.SingleUserResult and then returned through the
            // declared user.Result type. Callers that need SingleUserResult members must cast the
            // result.
            return RequestService<user.SingleUserResult>("jsonsetadminrights", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetTenantAdminRightsEx(System.Guid TenantId, bool TeamAttachExternalStorage, bool TeamEditLDAPSetting,
                                                bool TeamViewGroupPolicy, bool TeamEditAdminInfo, bool TeamEditBranding,
                                                bool ForceVersioned, bool AllowGuest)
        {
            // This body matches SetTenantAdminRights with ForceVersioned and AllowGuest added,
            // giving eight children in fixed order. It is posted to jsonsetadminrightsex instead.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("SetTenantAdminRightsEx", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                if (TeamAttachExternalStorage)
                {
                    xmlWriter.WriteElementString("TeamAttachExternalStorage", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamAttachExternalStorage", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditLDAPSetting)
                {
                    xmlWriter.WriteElementString("TeamEditLDAPSetting", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditLDAPSetting", WcfClientLibGCE2.FALSE);
                }

                if (TeamViewGroupPolicy)
                {
                    xmlWriter.WriteElementString("TeamViewGroupPolicy", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamViewGroupPolicy", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditAdminInfo)
                {
                    xmlWriter.WriteElementString("TeamEditAdminInfo", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditAdminInfo", WcfClientLibGCE2.FALSE);
                }

                if (TeamEditBranding)
                {
                    xmlWriter.WriteElementString("TeamEditBranding", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("TeamEditBranding", WcfClientLibGCE2.FALSE);
                }

                // The two added flags follow the same always-present TRUE or FALSE rule as the
                // five flags above them.
                if (ForceVersioned)
                {
                    xmlWriter.WriteElementString("ForceVersioned", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("ForceVersioned", WcfClientLibGCE2.FALSE);
                }

                if (AllowGuest)
                {
                    xmlWriter.WriteElementString("AllowGuest", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("AllowGuest", WcfClientLibGCE2.FALSE);
                }

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // As in SetTenantAdminRights, the reply is parsed as SingleUserResult and returned as
            // user.Result.
            return RequestService<user.SingleUserResult>("jsonsetadminrightsex", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.EnumTenantsResult GetTenant(System.Guid TenantId)
        {
            // This posts a single TenantId and reads the reply as an EnumTenantsResult, the same
            // type that EnumTenants returns for all tenants.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("GetTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into an EnumTenantsResult.
            return RequestService<user.EnumTenantsResult>("gettenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result ResetUserPassword(string UserName, string Password)
        {
            string jsonText = string.Empty;
            // This result object is used only by the early returns below. The request path builds
            // its own result inside RequestService.
            user.Result r = new user.Result();
            // Validation happens locally before any request is sent. The username is checked
            // first, so when both arguments are empty, only the username reason is reported.
            if (string.IsNullOrEmpty(UserName))
            {
                r.Success = false;
                r.Reason = "Username is empty";
                return r;
            }
            // An empty password also returns a failed Result without contacting the server.
            if (string.IsNullOrEmpty(Password))
            {
                r.Success = false;
                r.Reason = "Password is empty";
                return r;
            }

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("ResetUserPassword", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserName", UserName);
                xmlWriter.WriteElementString("Password", Password);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // This uses the same endpoint and body shape as ResetUserPasswordUnchecked. The two
            // methods differ only in the local checks above.
            return RequestService<user.Result>("jsonresetsetpwd", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result ChangeUserName(System.Guid UserId, string FirstName, string LastName)
        {
            // This builds a body with UserId, FirstName and LastName and POSTs it to
            // changeusername.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("ChangeUserName", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                // Calling ToString on the name strings means a null FirstName or LastName throws
                // NullReferenceException here, before any request is made. That exception reaches
                // the caller instead of a failed Result.
                xmlWriter.WriteElementString("FirstName", FirstName.ToString());
                xmlWriter.WriteElementString("LastName", LastName.ToString());

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("changeusername", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetTenantUserPlan(System.Guid TenantId, int NewUserPlan)
        {
            // This builds a body with TenantId and the plan number, then POSTs it to
            // settenantuserplan.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SetTenantUserPlan", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // The plan is sent as its decimal text, e.g. 3 becomes the element text 3. No
                // range check is made on the client.
                xmlWriter.WriteElementString("NewUserPlan", NewUserPlan.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The omitted arguments take their defaults, RequiredPermission true and ResponseType
            // JSON, so this behaves exactly like the calls that pass those values explicitly.
            return RequestService<user.Result>("settenantuserplan", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result SetTenantStoragePlanGB(System.Guid TenantId, int GBCount)
        {
            // This builds a body with TenantId and GBCount and POSTs it to settenantstorageplangb.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SetTenantStoragePlanGB", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // GBCount is an int here but a long in SetUserStoragePlanGB. Zero and negative
                // values are sent unchanged.
                xmlWriter.WriteElementString("GBCount", GBCount.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // Default arguments apply, so this is a JSON-parsed POST with headers added.
            return RequestService<user.Result>("settenantstorageplangb", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        /// <summary>
        /// Sends the same request as ResetUserPassword without its local check for empty input.
        /// </summary>
        public user.Result ResetUserPasswordUnchecked(string UserName, string Password)
        {
            // Null or empty arguments are written as empty elements and sent as they are. Any
            // checking is left to the server.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("ResetUserPassword", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserName", UserName);
                xmlWriter.WriteElementString("Password", Password);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("jsonresetsetpwd", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetTenantExpirationTime(System.Guid TenantId, string ExpTime)
        {
            // This builds a body with TenantId and ExpTime and POSTs it to settenantexptime.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SetTenantExpirationTime", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // ExpTime is sent exactly as given. The client does no parsing or format check on
                // it.
                xmlWriter.WriteElementString("ExpTime", ExpTime);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // Default arguments make this a JSON-parsed POST with headers added.
            return RequestService<user.Result>("settenantexptime", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result SetTenantStorageConfig(System.Guid TenantId, string StorageConfig)
        {
            // This builds a body with TenantId and StorageConfig and POSTs it to
            // jsonsettenantstorage.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SetTenantStorageConfig", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // StorageConfig is written as element text, so the writer escapes characters such
                // as < and & instead of embedding them as markup.
                xmlWriter.WriteElementString("StorageConfig", StorageConfig);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("jsonsettenantstorage", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result UpdateTenantAdminEmail(System.Guid TenantId, string AdminEmail)
        {
            // This builds a body with TenantId and AdminEmail and POSTs it to updateadminemail
            // with the default arguments.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("UpdateTenantAdminEmail", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                // A null or empty address becomes an empty AdminEmail element. No email format
                // check is made on the client.
                xmlWriter.WriteElementString("AdminEmail", AdminEmail);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("updateadminemail", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.GuidResult CreateTenant(string OrgName, string FirstName, string LastName, string AdminEmail, string AdminPassword, int UserPlan, int StoragePlan, string ExpTime,
                                                string StorageConfigure)
        {
            // This builds a body with eight required children plus an optional StorageConfigure,
            // then POSTs it to jsoncreatetenant and expects a GuidResult.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());

                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("CreateTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("OrgName", OrgName);
                xmlWriter.WriteElementString("FirstName", FirstName);
                xmlWriter.WriteElementString("LastName", LastName);
                xmlWriter.WriteElementString("AdminEmail", AdminEmail);
                // The admin password is sent in the body as element text, alongside the
                // organisation and name fields.
                xmlWriter.WriteElementString("AdminPassword", AdminPassword);
                // Both plan numbers are sent as decimal text with no range check.
                xmlWriter.WriteElementString("UserPlan", UserPlan.ToString());
                xmlWriter.WriteElementString("StoragePlan", StoragePlan.ToString());
                xmlWriter.WriteElementString("ExpTime", ExpTime);
                // A null StorageConfigure omits the element entirely, while an empty string still
                // writes an empty StorageConfigure element. ImportAdUserByUPN omits the element in
                // both cases.
                if (StorageConfigure != null)
                {
                    xmlWriter.WriteElementString("StorageConfigure", StorageConfigure);
                }

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a GuidResult.
            return RequestService<user.GuidResult>("jsoncreatetenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.EnumTenantsResult EnumTenants()
        {
            // This is a GET with no body, and the reply is decoded from JSON into an
            // EnumTenantsResult.
            return RequestService<user.EnumTenantsResult>("jsonenumtenants", WcfClientLibGCE2.RequestType.GET);
        }

        public user.EnumUserResult EnumTenantUser(string guid)
        {
            // The argument is appended to the path without escaping, e.g. jsonenumuser/ followed
            // by the id text. It is expected to be a plain id string.
            return RequestService<user.EnumUserResult>("jsonenumuser/" + guid, WcfClientLibGCE2.RequestType.GET);
        }

        public user.GuidResult ImportAdUserByUPN(string UserUPN, int StoragePlan, string StorageConfigure)
        {
            // This builds a body with UserUPN, StoragePlan and an optional StorageConfigure, then
            // POSTs it to jsonimportuserbyupn.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("ImportAdUserByUPN", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserUPN", UserUPN);
                xmlWriter.WriteElementString("StoragePlan", StoragePlan.ToString());
                // Because IsNullOrEmpty is used here, an empty configuration string also omits the
                // element, unlike CreateTenant's null-only check.
                if (!string.IsNullOrEmpty(StorageConfigure))
                {
                    xmlWriter.WriteElementString("StorageConfigure", StorageConfigure);
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }

            // The reply is decoded from JSON into a GuidResult.
            return RequestService<user.GuidResult>("jsonimportuserbyupn", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.GuidResult ImportAdUserByUPNEx(string UserUPN, int StoragePlan, string StorageConfigure, bool ForceVersioned, bool EnableOffline)
        {
            // This builds the same body as ImportAdUserByUPN plus two flags, posted to
            // jsonimportuserbyupnex.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("ImportAdUserByUPNEx", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserUPN", UserUPN);
                xmlWriter.WriteElementString("StoragePlan", StoragePlan.ToString());
                if (!string.IsNullOrEmpty(StorageConfigure))
                {
                    xmlWriter.WriteElementString("StorageConfigure", StorageConfigure);
                }
                // The two flags are always written after the optional StorageConfigure. The order
                // is therefore UserUPN, StoragePlan, StorageConfigure when present,
                // ForceVersioned, EnableOffline.
                xmlWriter.WriteElementString("ForceVersioned", (ForceVersioned == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("EnableOffline", (EnableOffline == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }

            return RequestService<user.GuidResult>("jsonimportuserbyupnex", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result CreateVersionFolderForUser(System.Guid UserId, string FolderName)
        {
            // This builds a body with UserId and FolderName and POSTs it to the versioned-folder
            // endpoint.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("CreateVersionFolderForUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                xmlWriter.WriteElementString("FolderName", FolderName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }

            // The method name string is sent exactly as spelled here, so it must match the
            // server's route character for character.
            return RequestService<user.Result>("jsoncreateversiondfolderforuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.GuidResult CreateGuestUser(System.Guid DomainId, string FirstName, string LastName, string Email,
                                                                                     string Password, bool SendWelcomEmail)
        {
            // This builds a body with six children and POSTs it to jsoncreateguestuser, expecting
            // a GuidResult.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("CreateGuestUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("DomainId", DomainId.ToString());
                xmlWriter.WriteElementString("FirstName", FirstName);
                xmlWriter.WriteElementString("LastName", LastName);
                xmlWriter.WriteElementString("Email", Email);
                xmlWriter.WriteElementString("Password", Password);
                // Comparing a bool with true is the same as testing it directly. The flag always
                // appears as TRUE or FALSE.
                xmlWriter.WriteElementString("SendWelcomEmail", (SendWelcomEmail == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.GuidResult>("jsoncreateguestuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetUserStoragePlanGB(System.Guid UserId, long GBCount)
        {
            // This builds a body with UserId and GBCount and POSTs it to setuserstorageplangb.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("SetUserStoragePlanGB", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                // A long GBCount lets values beyond int range through, e.g. 3000000000 is sent as
                // that decimal text.
                xmlWriter.WriteElementString("GBCount", GBCount.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // Default arguments make this a JSON-parsed POST with headers added.
            return RequestService<user.Result>("setuserstorageplangb", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result UpdateUserStorageConfig(System.Guid UserId, string StorageConfigure)
        {
            // This builds a body with UserId and StorageConfigure and POSTs it to
            // jsonupdateuserstorageconfig.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("UpdateUserStorageConfig", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                // Unlike the tenant and import calls, this element is always written, so a null
                // configuration is sent as an empty element.
                xmlWriter.WriteElementString("StorageConfigure", StorageConfigure);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("jsonupdateuserstorageconfig", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result DeleteUser(System.Guid UserId, bool PurgeStoage)
        {
            // This builds a body with UserId and the purge flag and POSTs it to jsondeleteuser.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("DeleteUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                // PurgeStoage is the element name the server receives. Changing this string
                // changes the request, not just the spelling.
                if (PurgeStoage)
                {
                    xmlWriter.WriteElementString("PurgeStoage", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("PurgeStoage", WcfClientLibGCE2.FALSE);
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondeleteuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.GuidResult CreateNativeUser(System.Guid DomainId, string FirstName, string LastName, string Email,
                                                string Password, bool CreateDefaultDir, long QuotaGB, bool ForceVersioned, bool EnableOffline,
                                                bool SendWelcomEmail)
        {
            // This builds a body with ten children in fixed order and POSTs it to jsoncreateuser,
            // expecting a GuidResult.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("CreateNativeUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("DomainId", DomainId.ToString());
                xmlWriter.WriteElementString("FirstName", FirstName);
                xmlWriter.WriteElementString("LastName", LastName);
                xmlWriter.WriteElementString("Email", Email);
                xmlWriter.WriteElementString("Password", Password);
                xmlWriter.WriteElementString("CreateDefaultDir", (CreateDefaultDir == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                // QuotaGB is a long sent as decimal text. The four flags around it always appear
                // as true or false.
                xmlWriter.WriteElementString("QuotaGB", QuotaGB.ToString());
                xmlWriter.WriteElementString("ForceVersioned", (ForceVersioned == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("EnableOffline", (EnableOffline == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("SendWelcomEmail", (SendWelcomEmail == true) ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.GuidResult>("jsoncreateuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result EnableDARE(string password)
        {
            // This builds a body holding only the password and POSTs it to jsonenabledare.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("EnableDARE", WcfClientLibBase.defaultns);
                // The password travels in the body as element text. A null or empty value becomes
                // an empty Password element.
                xmlWriter.WriteElementString("Password", password);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("jsonenabledare", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DisableDARE()
        {
            // The body here is a root element with no children.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                // Even with no arguments, the XML declaration and namespaced root produce a
                // non-empty body. The POST therefore goes through the content branch with a
                // positive ContentLength.
                xmlWriter.WriteStartElement("DisableDARE", WcfClientLibBase.defaultns);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            return RequestService<user.Result>("jsondisabledare", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result EnableTenant(System.Guid TenantId)
        {
            // This builds a body holding the tenant id and POSTs it to jsonenabletenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("EnableTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsonenabletenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DisableTenant(System.Guid TenantId)
        {
            // This is the same one-child body as EnableTenant, posted to jsondisabletenant
            // instead.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("DisableTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondisabletenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result SetUserAssignedZone(System.Guid UserID, string ZoneName)
        {
            // This builds a body with UserId and ZoneName and POSTs it to jsonsetuserzone with the
            // default arguments.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("SetUserAssignedZone", WcfClientLibBase.defaultns);
                // The parameter is named UserID, but the element is UserId. The element name is
                // what the server receives.
                xmlWriter.WriteElementString("UserId", UserID.ToString());
                xmlWriter.WriteElementString("ZoneName", ZoneName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }
            return RequestService<user.Result>("jsonsetuserzone", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result EnableUser(System.Guid UserID)
        {
            // This builds a body holding the user id and POSTs it to jsonenableuser.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("EnableUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserID.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsonenableuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DisableUser(System.Guid UserID)
        {
            // This is the same one-child body as EnableUser, posted to jsondisableuser instead.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("DisableUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserID.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondisableuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.EnumUserResult EnumActiveUser(string DomainID)
        {
            // This builds a body holding the domain id and POSTs it to enumactiveuser.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("EnumActiveUser", WcfClientLibBase.defaultns);
                // DomainID is already a string and is written unchanged, with no Guid formatting
                // or validation.
                xmlWriter.WriteElementString("DomainId", DomainID);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // Unlike most calls here, the reply is parsed as XML through FromXML. A reply that is
            // not XML fails in LoadXml and comes back as Success false with the parser's message.
            return RequestService<user.EnumUserResult>("enumactiveuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, ResponseType.XML);
        }

        public user.UpdateCheckResult JsonUpdateCheck(string ProductType, string ProductVersion, bool Is64Bit)
        {
            // This builds a body with product type, version and bitness, and POSTs it to
            // jsoncheckupdate.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("JsonUpdateCheck", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("ProductType", ProductType);
                xmlWriter.WriteElementString("ProductVersion", ProductVersion);
                // The bitness flag is always present, written as TRUE or FALSE.
                if (Is64Bit)
                {
                    xmlWriter.WriteElementString("Is64Bit", WcfClientLibGCE2.TRUE);
                }
                else
                {
                    xmlWriter.WriteElementString("Is64Bit", WcfClientLibGCE2.FALSE);
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // Default arguments make this a JSON-parsed POST with headers added.
            return RequestService<user.UpdateCheckResult>("jsoncheckupdate", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.NodePerformanceResult GetNodePerformance()
        {
            // This is a GET with no body whose reply is parsed as XML rather than JSON.
            return RequestService<user.NodePerformanceResult>("nodeperf", WcfClientLibGCE2.RequestType.GET, null, true, ResponseType.XML);
        }

        public user.Result JsonRegisterWorkerNode(string NodeName, string ExternalUrl, string InternalUrl, bool AllowMMC)
        {
            // This builds a body with the node name, both URLs and a flag, then POSTs it to
            // jsonregworkernode.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("JsonRegisterWorkerNode", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("NodeName", NodeName);
                xmlWriter.WriteElementString("ExternalUrl", ExternalUrl);
                xmlWriter.WriteElementString("InternalUrl", InternalUrl);
                // The URLs are sent as plain element text with no validation. AllowMMC always
                // appears as true or false.
                xmlWriter.WriteElementString("AllowMMC", AllowMMC ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            return RequestService<user.Result>("jsonregworkernode", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result AddStorage(string Name, string Value)
        {
            string jsonText = string.Empty;

            // Value must be Base64, and invalid input throws FormatException here, before any
            // request, without being caught by this method. The decoded bytes are read as UTF-8
            // text, e.g. aGk= becomes hi, and that decoded text is what gets posted.
            byte[] b = Convert.FromBase64String(Value);
            string DecodedValue = Encoding.UTF8.GetString(b);

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("AddStorage", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("Name", Name);
                // The writer escapes the decoded text, so a Value that decodes to XML ends up as
                // escaped text inside the Value element rather than as child elements.
                xmlWriter.WriteElementString("Value", DecodedValue);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsonaddstorage", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result RemoveStorage(string Name)
        {
            // This builds a body holding only the storage name and POSTs it to jsonremovestorage.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("RemoveStorage", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("Name", Name);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }

            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsonremovestorage", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result EnableFilePublicLink(string FileUri)
        {
            // This builds a body holding the file URI and POSTs it to enablefilepubliclink with
            // the default arguments.
            string jsonText = string.Empty;
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("EnableFilePublicLink", WcfClientLibBase.defaultns);
                // The URI is sent as element text with no parsing, so relative and absolute forms
                // both go through unchanged.
                xmlWriter.WriteElementString("FileUri", FileUri);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }
            return RequestService<user.Result>("enablefilepubliclink", WcfClientLibGCE2.RequestType.POST, jsonText);
        }

        public user.Result DeleteUserWithPurge(System.Guid UserId, bool PurgeStoage)
        {
            // This builds the same DeleteUser body and posts to the same jsondeleteuser endpoint
            // as DeleteUser. It uses a conditional expression for the flag instead of if/else.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("DeleteUser", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("UserId", UserId.ToString());
                xmlWriter.WriteElementString("PurgeStoage", PurgeStoage ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondeleteuser", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result ConfigADForTenant(System.Guid TenantId, string Server, string User, string Password,
                                              string FriendlyDomain, bool UseLDAPS, string ScopeOU, bool IsForest)
        {
            // This builds a body with eight children, including the directory credentials, and
            // POSTs it to jsonconfigadfortenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("ConfigADForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("Server", Server);
                xmlWriter.WriteElementString("User", User);
                // The directory account password is sent in the body as element text.
                xmlWriter.WriteElementString("Password", Password);
                xmlWriter.WriteElementString("FriendlyDomain", FriendlyDomain);
                // Both boolean settings always appear as true or false, while ScopeOU is sent
                // unchanged and may be empty.
                xmlWriter.WriteElementString("UseLDAPS", UseLDAPS ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("ScopeOU", ScopeOU);
                xmlWriter.WriteElementString("IsForest", IsForest ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }

            }
            return RequestService<user.Result>("jsonconfigadfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }


        public user.GuidResult CreateTeamFolderForTenant(System.Guid TenantId, string TeamFolderName,
                                                         bool DisableShare, bool DisableCache, bool EnableCifs)
        {
            // This builds a body with TenantId, the folder name and three flags, then POSTs it to
            // jsoncreateteamfolderfortenant, expecting a GuidResult.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("CreateTeamFolderForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("TeamFolderName", TeamFolderName);
                // All three folder flags are always written, so none of them ever falls back to a
                // server default through omission.
                xmlWriter.WriteElementString("DisableShare", DisableShare ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("DisableCache", DisableCache ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("EnableCifs", EnableCifs ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            return RequestService<user.GuidResult>("jsoncreateteamfolderfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DeleteTeamFolderForTenant(System.Guid TenantId, string TeamFolderName)
        {
            // This builds a body with TenantId and TeamFolderName and POSTs it to
            // jsondeleteteamfolderfortenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("DeleteTeamFolderForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("TeamFolderName", TeamFolderName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondeleteteamfolderfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result AddTeamFolderAclForTenant(System.Guid TenantId, string TeamFolderName,
                                                     System.Guid UserGuid, bool Owner, bool CanRead, bool CanWrite)
        {
            // This builds a body naming the tenant, folder and user plus three permission flags,
            // then POSTs it to jsonaddteamfolderaclfortenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("AddTeamFolderAclForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("TeamFolderName", TeamFolderName);
                xmlWriter.WriteElementString("UserGuid", UserGuid.ToString());
                // Owner, CanRead and CanWrite are each sent independently, and this method
                // enforces no combination among them.
                xmlWriter.WriteElementString("Owner", Owner ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("CanRead", CanRead ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteElementString("CanWrite", CanWrite ? WcfClientLibGCE2.TRUE : WcfClientLibGCE2.FALSE);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            return RequestService<user.Result>("jsonaddteamfolderaclfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.Result DeleteTeamFolderAclForTenant(System.Guid TenantId, string TeamFolderName,
                                                        System.Guid UserGuid)
        {
            // This builds a body identifying the tenant, folder and user, and POSTs it to
            // jsondeleteteamfolderaclfortenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("DeleteTeamFolderAclForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("TeamFolderName", TeamFolderName);
                xmlWriter.WriteElementString("UserGuid", UserGuid.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // The reply is decoded from JSON into a plain Result.
            return RequestService<user.Result>("jsondeleteteamfolderaclfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        public user.ACLResult GetTeamFolderAclsForTenant(System.Guid TenantId, string TeamFolderName)
        {
            // This builds a body with TenantId and TeamFolderName and POSTs it to
            // jsongetteamfolderaclsfortenant.
            string jsonText = string.Empty;

            using (System.IO.MemoryStream strm = new System.IO.MemoryStream())
            {
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(strm, new System.Text.UTF8Encoding());
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("GetTeamFolderAclsForTenant", WcfClientLibBase.defaultns);
                xmlWriter.WriteElementString("TenantId", TenantId.ToString());
                xmlWriter.WriteElementString("TeamFolderName", TeamFolderName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();

                xmlWriter.Flush();

                strm.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(strm))
                {
                    jsonText = sr.ReadToEnd();
                }
            }
            // The reply is decoded from JSON into an ACLResult.
            return RequestService<user.ACLResult>("jsongetteamfolderaclsfortenant", WcfClientLibGCE2.RequestType.POST, jsonText, true, WcfClientLibGCE2.ResponseType.JSON);
        }

        /*
        Convert to correct format for upstream code 
        */
        public void GetResult(user.Result r, Dictionary<string, Object> JsonObj)
        {
            // Each known key is copied only if it is present. A value of the wrong type, e.g.
            // Success stored as the string true, makes the cast throw, and the empty catch leaves
            // that field as it was.
            string ifexist = "Success";
            // A null JsonObj throws NullReferenceException here, because ContainsKey is called
            // without a null check.
            if (JsonObj.ContainsKey(ifexist))
            {
                try
                {
                    // Unboxing to bool needs a boxed bool. A null value or a number throws and is
                    // swallowed, so Success keeps its earlier value.
                    r.Success = (bool)JsonObj[ifexist];
                }
                catch (Exception)
                { }
            }

            ifexist = "Reason";
            if (JsonObj.ContainsKey(ifexist))
            {
                try
                {
                    // A null value casts to string without error, so a key that is present but
                    // null overwrites any earlier Reason with null.
                    r.Reason = (string)JsonObj[ifexist];
                }
                catch (Exception)
                { }
            }

            ifexist = "Context";
            if (JsonObj.ContainsKey(ifexist))
            {
                try
                {
                    // Context follows the same rule as Reason: a missing key keeps the old value,
                    // a non-string is ignored, and null replaces the old value.
                    r.Context = (string)JsonObj[ifexist];
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// This writes a block with local time and date, the message and a separator line. The
        /// caller owns the writer and decides when to flush or close it.
        /// </summary>
        public static void Log(string logMessage, TextWriter w)
        {
            w.Write("\r\nLog Entry : ");
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToLongDateString());
            w.WriteLine("  :");
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
        }

        private void LogString(string s)
        {
        }

        private string GetDateStr()
        {
            // ToUniversalTime is needed because the u format does not convert the time. It only
            // appends Z after yyyy-MM-dd HH:mm:ss, so local time would be labelled as UTC without
            // this conversion.
            return DateTime.Now.ToUniversalTime().ToString("u");
        }

        private string GetBrandingStr(string username, string password, string dateStr, string brandingStr)
        {
            // Any empty input makes the method return null, and JsonLogin treats null as a signal
            // to skip branding.
            if (string.IsNullOrEmpty(username))
            {
                return null;
            }

            if (string.IsNullOrEmpty(password))
            {
                return null;
            }

            if (string.IsNullOrEmpty(dateStr))
            {
                return null;
            }

            if (string.IsNullOrEmpty(brandingStr))
            {
                return null;
            }

            // Newline separators keep field boundaries distinct, e.g. user a with password bc
            // hashes differently from user ab with password c.
            string content = username + "\n" + password + "\n" + dateStr + "\n" + brandingStr;
            byte[] ContentBytes = System.Text.Encoding.UTF8.GetBytes(content);
            // MD5 yields 16 bytes, which Base64 encodes as 24 characters ending in ==.
            using (System.Security.Cryptography.MD5 md = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md.ComputeHash(ContentBytes);
                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// Every public operation funnels through here. The method builds a WebRequest, optionally
        /// writes an XML body, reads the whole reply and fills a fresh T from it. Failures during
        /// upload, response or parsing become Success false with the exception message, so a
        /// returned result always needs its Success value checked.
        /// </summary>
        private T RequestService<T>(string methodName, RequestType reqType, string requestContent = null, bool RequiredPermission = true, ResponseType responseType = ResponseType.JSON)
            where T : user.Result, new()
        {
            // The result is created up front so that every failure path can return it with Success
            // false and a Reason instead of throwing.
            T r = new T();

            // The endpoint and method name are joined by plain concatenation, so any separator
            // must already be part of UserEndPoint. EnumTenantUser uses this to append its own
            // path segment.
            string requestUri = UserEndPoint + methodName;

            System.Net.WebRequest request = System.Net.WebRequest.Create(requestUri);
            // The content type is always XML because every body built in this class is an XML
            // document, even when the reply is parsed as JSON.
            request.ContentType = "application/xml; charset=utf-8";
            // The verb comes from the enum name, e.g. RequestType.PUT becomes the string PUT.
            request.Method = reqType.ToString();

            if (RequiredPermission)
            {
                // Headers must be added before the request stream is opened or the response is
                // requested, because HttpWebRequest rejects header changes once the request has
                // started.
                AddHeaders(request);
            }

            if (reqType == WcfClientLibGCE2.RequestType.POST || reqType == WcfClientLibGCE2.RequestType.PUT)
            {
                if (requestContent != null)
                {
                    // Encoding.UTF8.GetBytes adds no byte order mark, so the bytes match the utf-8
                    // charset in the content type.
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestContent);

                    Stream rs = null;
                    try
                    {
                        // ContentLength must be set before GetRequestStream, and it uses the byte
                        // count rather than the string length. For example, a character such as é
                        // counts as 2 bytes.
                        request.ContentLength = bytes.Length;
                        rs = request.GetRequestStream();
                        rs.Write(bytes, 0, bytes.Length);
                        rs.Flush();
                    }
                    catch (System.Net.WebException excp)
                    {
                        // Only a WebException raised while opening or writing the stream becomes a
                        // failed Result here. Any other exception from that block propagates to
                        // the caller.
                        r.Success = false;

                        r.Reason = excp.Message;
                        return r;
                    }
                    finally
                    {
                        // Closing the request stream finishes the upload, and it runs on both the
                        // success and failure paths.
                        if (rs != null)
                        {
                            rs.Close();
                        }
                    }
                }
                else
                {
                    // A POST or PUT without content still declares Content-Length 0. MkDir,
                    // RenameFile and CreateUploadSession take this path.
                    request.ContentLength = 0;
                }

            }
            else if (reqType == WcfClientLibGCE2.RequestType.GET)
            { }


            // GetResponse throws WebException for non-success HTTP statuses and for connection
            // failures. The catch below turns those errors, and any parse error, into Success
            // false with the exception's message.
            try
            {
                string ReadText;
                // The whole response body is read into memory before parsing, and the response is
                // closed before it is parsed.
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    ReadText = reader.ReadToEnd();

                if (responseType == WcfClientLibGCE2.ResponseType.JSON)
                {
                    // The cast assumes the top-level JSON value decodes to a dictionary. Any other
                    // non-null shape throws InvalidCastException, which the catch below reports.
                    JsonParser jsonp = new JsonParser(ReadText, false);
                    Dictionary<string, Object> ret_cd = (Dictionary<string, Object>)jsonp.Decode();
                    // FromJson is still called after this block, so any values it assigns can
                    // replace the failure that was set here.
                    if (ret_cd == null)
                    {
                        r.Success = false;
                        r.Reason = WcfClientLibGCE2.JSONISNULLERROR;
                    }
                    r.FromJson(ret_cd);
                }
                else if (responseType == WcfClientLibGCE2.ResponseType.XML)
                {
                    XmlDocument doc = new XmlDocument();
                    // LoadXml throws XmlException on malformed text, and the catch below turns
                    // that into a failed Result.
                    doc.LoadXml(ReadText);
                    r.FromXML(doc);
                }
                else       //Raw Text Better to encode in some format
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(ReadText);
                    r.Success = true;
                    // Context is the InnerText of the document's first child node. For example, a
                    // reply consisting only of a string element holding hello yields hello, with
                    // Success set to true.
                    r.Context = doc.FirstChild.InnerText;
                }

                return r;
            }
            catch (Exception excp)
            {
                // Any exception from the response, from parsing or from FromJson or FromXML ends
                // up here. Callers therefore receive a Result whose Reason is the exception
                // message rather than an exception.
                r.Success = false;

                r.Reason = excp.Message;
                return r;
            }
        }

        /// <summary>
        /// This is the backing field for LoggedInUserDomainId.
        /// </summary>
        private Guid _loggedInUserDomainId;
    }
}
