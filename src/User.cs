/*
 * Defines the serializable data shapes for file versions, users, apps and services, and the code
 * that fills them from parsed JSON dictionaries or XML. FileVersionNode is built either from a
 * directory path or from a FileNode, whose key it splits into the name, an operation letter, a
 * numeric version tag and an update uid. EnumUserResult, SingleUserResult and QueryUserResult each
 * call the base Result parsing, take the dictionary returned by Unwrap, and hand nested user
 * entries to SingleUser. SingleUser.FromJson and FromXML read each known field on its own and
 * swallow per-field failures, so one bad value leaves that property unchanged. ConvertToDate turns
 * "/Date(ms+offset)/" text into a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;


namespace user
{
    /// <summary>
    /// One version of a file. The constructor that takes a FileNode splits the key at the markers
    /// '^', '@' and '#' into Key, UpdateUid, LastOp, EDTTag and Version. DataMember orders 0 to 10
    /// fix the serialized member order.
    /// </summary>
    [DataContract(Namespace = "")]
    public class FileVersionNode
    {
        [DataMember(Order = 0)]
        public string Key
        {
            get { return KeyField; }
            set { KeyField = value; }
        }
        /// <summary>
        /// The directory constructor sets this to RFC 1123 text. The FileNode constructor copies
        /// Node.LastModified unchanged.
        /// </summary>
        [DataMember(Order = 1)]
        public string LastModified
        {
            get { return LastModifiedField; }
            set { LastModifiedField = value; }
        }
        [DataMember(Order = 2)]
        public string ETag
        {
            get { return ETagField; }
            set { ETagField = value; }
        }
        [DataMember(Order = 3)]
        public long Size
        {
            get { return SizeField; }
            set { SizeField = value; }
        }

        [DataMember(Order = 4)]
        public string Context
        {
            get { return context; }
            set { context = value; }
        }

        [DataMember(Order = 5)]
        public long Version
        {
            get { return versionField; }
            set { versionField = value; }
        }

        /// <summary>
        /// Starts as 'u' from the field initializer. Only the FileNode constructor changes it, and
        /// only when the key contains '@'.
        /// </summary>
        [DataMember(Order = 6)]
        public char LastOp
        {
            get { return LastOpField; }
            set { LastOpField = value; }
        }
        /// <summary>
        /// Holds Node.Key exactly as received, with its '@', '#' and '^' parts still attached,
        /// while Key is cut down. The other constructors leave it null.
        /// </summary>
        [DataMember(Order = 7)]
        public string OrigKey
        {
            get { return OrigKeyField; }
            set { OrigKeyField = value; }
        }

        [DataMember(Order = 8)]
        public string EDTTag
        {
            get { return EDTTagField; }
            set { EDTTagField = value; }
        }

        /// <summary>
        /// Holds the text after the last '^' of a FileNode key. It stays "" when the key has no
        /// '^'.
        /// </summary>
        [DataMember(Order = 9)]
        public string UpdateUid
        {
            get { return UpdateUidField; }
            set { UpdateUidField = value; }
        }

        /// <summary>
        /// Neither constructor sets this, so it stays "" until assigned.
        /// </summary>
        [DataMember(Order = 10)]
        public string UpdateDisplayName
        {
            get { return UpdateDisplayNameField; }
            set { UpdateDisplayNameField = value; }
        }

        /// <summary>
        /// Without a DataMember attribute, this property is not written by the data contract
        /// serializer either. Only the DataMember properties above are serialized for this class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string RawKey
        {
            get { return _rawkey; }
            set { _rawkey = value; }
        }

        /// <summary>
        /// Only the four basic fields are reset here. LastOp 'u', Version 0, EDTTag "" and
        /// UpdateUid "" come from the field initializers.
        /// </summary>
        public FileVersionNode()
        {
            KeyField = null;
            LastModifiedField = null;
            ETagField = null;
            SizeField = 0L;
        }

        /// <summary>
        /// Keeps only the last path segment as Key. For example, "a/b/c/" loses its trailing slash
        /// to become "a/b/c" and then becomes "c". A name with no slash is kept whole, and "/"
        /// alone gives "". A null DirName throws NullReferenceException at EndsWith.
        /// </summary>
        public FileVersionNode(string DirName)
        {
            if (DirName.EndsWith("/"))
            {
                DirName = DirName.Substring(0, DirName.Length - 1);
            }
            int i = DirName.LastIndexOf("/");
            if (i >= 0)
            {
                DirName = DirName.Substring(i + 1);
            }

            ETag = "";
            Key = DirName;

            // The "R" format writes the value as GMT without converting it. Converting to UTC
            // first therefore makes the printed time correct.
            DateTime d = DateTime.Now;
            d = d.ToUniversalTime();
            LastModified = d.ToString("R");

            Size = 0L;
        }

        public FileVersionNode(FileNode Node)
        {
            Key = Node.Key;
            LastModified = Node.LastModified;
            ETag = Node.ETag;
            Context = Node.Context;
            Version = Node.Version;
            Size = Node.Size;
            OrigKey = Node.Key;

            // The '^' suffix is removed before the '@' search. Otherwise an '@' inside the uid
            // would be taken as the operation marker.
            int i = Key.LastIndexOf('^');
            if (i != -1)
            {
                UpdateUidField = Key.Substring(i + 1);
                Key = Key.Substring(0, i);
            }

            int LastAtPos = Key.LastIndexOf("@");
            if (LastAtPos != -1)
            {
                string s = Key.Substring(LastAtPos);
                char[] ch = s.ToCharArray();
                // The suffix needs at least three characters for its second character to be used.
                // For example, "@d#1" gives 'd', but a bare "@d" gives 'm'.
                if (ch.Length > 2)
                    LastOp = ch[1];
                else
                    LastOp = 'm';

                Key = Key.Substring(0, LastAtPos);

                // When there is no '#', the constructor returns here with LastOp already set.
                // Version keeps Node.Version and EDTTag stays "".
                int EDTTagStart = s.IndexOf('#');
                if (EDTTagStart == -1)
                    return;

                s = s.Substring(EDTTagStart + 1);
                // Text after '#' that is empty, not numeric, or beyond the Int64 range throws
                // FormatException or OverflowException. Nothing here catches it, so construction
                // fails.
                long v = Int64.Parse(s);

                // Values above Int32.MaxValue wrap to the negative 32-bit value, shifted down by
                // 2^32. For example, 3000000000 becomes -1294967296, while 2147483647 is kept as is.
                if (v > Int32.MaxValue)
                {
                    v = v - UInt32.MaxValue - 1;
                }

                Version = v;
                // EDTTag keeps the digit text as written, before wrapping. So "3000000000" is
                // stored here while Version holds -1294967296.
                EDTTagField = s;
            }
        }

        string KeyField;
        string LastModifiedField;
        string ETagField;
        long SizeField;

        /// <summary>
        /// Version is 0 unless the FileNode constructor copies it or a '#' tag overrides it.
        /// Context stays null outside that constructor.
        /// </summary>
        long versionField = 0L;
        string context;

        char LastOpField = 'u';
        string OrigKeyField;

        string EDTTagField = "";

        string UpdateUidField = "";
        string UpdateDisplayNameField = "";

        string _rawkey;
    }

    /// <summary>
    /// Holds a list of versions that stays null until assigned. It has no parsing of its own here.
    /// </summary>
    [DataContract(Namespace = "")]
    public class EnumFileVersionResult : Result
    {
        [DataMember(Order = 0)]
        public List<FileVersionNode> VersionList
        {
            get { return _vers; }
            set { _vers = value; }
        }

        List<FileVersionNode> _vers = null;
    }

    /// <summary>
    /// Holds the users returned by an enumeration. UserList stays null unless FromJson or FromXML
    /// finds a "UserList" entry.
    /// </summary>
    [DataContract(Namespace = "")]
    public class EnumUserResult : Result
    {
        [DataMember(Order = 3)]
        public List<SingleUser> UserList
        {
            get { return _users; }
            set { _users = value; }
        }

        List<SingleUser> _users = null;

        /// <summary>
        /// A present but empty "UserList" array produces an empty list, and an absent key leaves
        /// UserList unchanged. The casts to List&lt;object&gt; and to a dictionary per element are
        /// not guarded here. A value of another shape throws InvalidCastException out of this
        /// method, unlike the field reads inside SingleUser.
        /// </summary>
        public override void FromJson(System.Collections.Generic.Dictionary<string, Object> JsonObj)
        {
            base.FromJson(JsonObj);
            // base.FromJson receives the dictionary as passed in. "UserList" is looked up in the
            // dictionary that Unwrap returns.
            JsonObj = Unwrap(JsonObj);

            string key = "UserList";
            if (JsonObj.ContainsKey(key))
            {
                List<object> listObj = (List<object>)JsonObj[key];
                UserList = new List<SingleUser>();
                foreach (object obj in listObj)
                {
                    SingleUser singleUser = new SingleUser();
                    singleUser.FromJson((System.Collections.Generic.Dictionary<string, object>)obj);
                    UserList.Add(singleUser);
                }
            }
        }

        public override void FromXML(XmlNode node)
        {
            base.FromXML(node);

            // An XPath starting with "//" searches the whole owning document, not just the subtree
            // under node.
            string key = "//UserList";
            if (node.SelectNodes(key).Count > 0)
            {
                UserList = new List<SingleUser>();
                // Only the first matching UserList element is used. Every child node of it,
                // whatever its name, becomes one SingleUser.
                foreach (XmlNode xmlUser in node.SelectNodes(key).Item(0).ChildNodes)
                {
                    SingleUser singleUser = new SingleUser();
                    singleUser.FromXML(xmlUser);
                    UserList.Add(singleUser);
                }
            }
        }
    }

    [DataContract(Namespace = "")]
    public class SingleUserResult : Result
    {
        [DataMember(Order = 3)]
        public SingleUser User
        {
            get { return _user; }
            set { _user = value; }
        }

        SingleUser _user = null;

        /// <summary>
        /// A "User" value that is not a dictionary leaves _user as an empty SingleUser.
        /// </summary>
        public override void FromJson(System.Collections.Generic.Dictionary<string, Object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            string key = "User";
            // When the key is absent, _user stays null. When "User" is present but not a
            // dictionary, _user is an empty SingleUser, so callers can tell the two cases apart.
            if (JsonObj.ContainsKey(key))
            {
                _user = new SingleUser();
                if (JsonObj["User"] is System.Collections.Generic.Dictionary<string, object>)
                    _user.FromJson(JsonObj["User"] as System.Collections.Generic.Dictionary<string, object>);
            }
        }
    }

    [DataContract(Namespace = "")]
    public class QueryUserResult : Result
    {
        [DataMember(Order = 3)]
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        [DataMember(Order = 4)]
        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        [DataMember(Order = 5)]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Each field is read on its own. A non-string value makes the cast throw, which is
        /// swallowed, and the property keeps its previous value. A JSON null casts to a null string
        /// and overwrites the property with null.
        /// </summary>
        public override void FromJson(System.Collections.Generic.Dictionary<string, Object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            string key = "FirstName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.FirstName = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "LastName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.LastName = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "Email";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.Email = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }
        }

        string _firstname = null;
        string _lastname = null;
        string _email = null;
    }
    /// <summary>
    /// Several members share a DataMember Order: 7, 9, 18, 26 and 27. The data contract serializer
    /// sorts members with equal Order alphabetically by name.
    /// </summary>
    [DataContract(Namespace = "")]
    public class SingleUser
    {
        static DateTime InvalidTime = new DateTime(2000, 1, 1);
        [DataMember(Order = 0)]
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        [DataMember(Order = 1)]
        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        [DataMember(Order = 2)]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Both parsers fill this through ConvertToDate. A missing key leaves it at
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(Order = 3)]
        public DateTime LastVisit
        {
            get { return _lastvisit; }
            set { _lastvisit = value; }
        }

        [DataMember(Order = 4)]
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }

        [DataMember(Order = 5)]
        public string AssignedServer
        {
            get { return _assignserver; }
            set { _assignserver = value; }
        }

        [DataMember(Order = 6)]
        public Guid UserGuid
        {
            get { return _userguid; }
            set { _userguid = value; }
        }

        [DataMember(Order = 7)]
        public bool IsAdmin
        {
            get { return _isadmin; }
            set { _isadmin = value; }
        }

        [DataMember(Order = 7)]
        public bool IsGuest
        {
            get { return _isguest; }
            set { _isguest = value; }
        }

        /// <summary>
        /// Unlike LastVisit and Created, this is kept as raw text and not converted to a DateTime.
        /// </summary>
        [DataMember(Order = 9)]
        public string TrialEndTime
        {
            get { return _trialendtime; }
            set { _trialendtime = value; }
        }

        [DataMember(Order = 8)]
        public bool IsActivated
        {
            get { return _isactivated; }
            set { _isactivated = value; }
        }

        [DataMember(Order = 9)]
        public bool IsDeleted
        {
            get { return _isdeleted; }
            set { _isdeleted = value; }
        }

        [DataMember(Order = 10)]
        public Guid DomainId
        {
            get { return _domainid; }
            set { _domainid = value; }
        }

        [DataMember(Order = 11)]
        public bool IsRootAdmin
        {
            get { return _isrootadmin; }
            set { _isrootadmin = value; }
        }

        /// <summary>
        /// Defaults to 1073741824, that is 1024 * 1024 * 1024. Both parsers replace it only when a
        /// "Quota" value reads successfully.
        /// </summary>
        [DataMember(Order = 12)]
        public long Quota
        {
            get { return _quota; }
            set { _quota = value; }
        }

        [DataMember(Order = 13)]
        public long QuotaUsed
        {
            get { return _used; }
            set { _used = value; }
        }

        [DataMember(Order = 14)]
        public string ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }

        [DataMember(Order = 15)]
        public bool HasStorage
        {
            get { return _HasStorage; }
            set { _HasStorage = value; }
        }

        [DataMember(Order = 16)]
        public bool SnapshotBackup
        {
            get { return _SnapshotBackup; }
            set { _SnapshotBackup = value; }
        }

        [DataMember(Order = 17)]
        public bool MountCloudStorage
        {
            get { return _MountCloudStorage; }
            set { _MountCloudStorage = value; }
        }

        [DataMember(Order = 18)]
        public string ReadRight
        {
            get { return _Read; }
            set { _Read = value; }
        }

        [DataMember(Order = 18)]
        public string WriteRight
        {
            get { return _Write; }
            set { _Write = value; }
        }

        [DataMember(Order = 19)]
        public bool EnforceQuotaOnClient
        {
            get { return _EnforceQuotaOnClient; }
            set { _EnforceQuotaOnClient = value; }
        }

        [DataMember(Order = 20)]
        public string Edition
        {
            get { return _Edition; }
            set { _Edition = value; }
        }

        [DataMember(Order = 21)]
        public string DeleteRight
        {
            get { return _Delete; }
            set { _Delete = value; }
        }

        [DataMember(Order = 22)]
        public string ListRight
        {
            get { return _List; }
            set { _List = value; }
        }

        [DataMember(Order = 23)]
        public string MemberOf
        {
            get { return _MemberOf; }
            set { _MemberOf = value; }
        }

        [DataMember(Order = 24)]
        public string Description
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        [DataMember(Order = 25)]
        public string Sid
        {
            get { return _Sid; }
            set { _Sid = value; }
        }

        [DataMember(Order = 26)]
        public bool IsADUser
        {
            get { return _IsADUser; }
            set { _IsADUser = value; }
        }

        [DataMember(Order = 26)]
        public string UserType
        {
            get { return _UserType; }
            set { _UserType = value; }
        }

        [DataMember(Order = 27)]
        public bool IsPersonalAccount
        {
            get { return _ispersonalaccount; }
            set { _ispersonalaccount = value; }
        }
        [DataMember(Order = 27)]
        public bool DisableClientSideCache
        {
            get { return _clientsidecachedisabled; }
            set { _clientsidecachedisabled = value; }
        }

        [DataMember(Order = 27)]
        public bool IsBizAccount
        {
            get { return _isbizaccount; }
            set { _isbizaccount = value; }
        }

        [DataMember(Order = 28)]
        public string InstanceId
        {
            get { return _InstanceId; }
            set { _InstanceId = value; }
        }

        [DataMember(Order = 29)]
        public bool ForceVersioned
        {
            get { return _ForceVersioned; }
            set { _ForceVersioned = value; }
        }

        [DataMember(Order = 30)]
        public bool ForceOffline
        {
            get { return _ForceOffline; }
            set { _ForceOffline = value; }
        }
		

        [DataMember(Order = 31)]
        public string EncId
        {
            get { return _EncId; }
            set { _EncId = value; }
        }

        [DataMember(Order = 32)]
        public bool TeamFolderOwner
        {
            get { return _TeamFolderOwner; }
            set { _TeamFolderOwner = value; }
        }

		

        /// <summary>
        /// Example: "/Date(1234567890000+0200)/" becomes "1234567890000+0200". The cut at '+'
        /// leaves "1234567890000", which is added as milliseconds to 1 January 1970, and the offset
        /// is dropped. Null or empty input returns the default DateTime, 0001-01-01.
        /// </summary>
        public static DateTime ConvertToDate(string date)
        {
            DateTime DateTimeInUTCFormat = new DateTime();

            try
            {
                if (!String.IsNullOrEmpty(date))
                {
                    // Each "/Date(" and ")/" is removed wherever it appears. A bare number string
                    // such as "1500" passes through unchanged and still converts.
                    date = date.Replace(@"/Date(", string.Empty).Replace(@")/", string.Empty);
                    // Everything from the first '+' is cut, or from the first '-' when there is no
                    // '+'. A value with no offset is kept whole. A leading minus sign is no offset,
                    // so "-5" is kept, and so is "-5-0200", whose failed parse below gives 0.
                    int endOfNum = date.IndexOf(@"+");
                    if (endOfNum < 0)
                        endOfNum = date.IndexOf(@"-");

                    long milliseconds = 0;

                    if (endOfNum > 0)
                        date = date.Remove(endOfNum);
                    // The result of TryParse is not checked. Unparsable text such as "abc" leaves
                    // milliseconds at 0, so the result is 1 January 1970, not the default
                    // DateTime.
                    Int64.TryParse(date, out milliseconds);

                    // The fixed en-GB culture makes the epoch parse independent of the machine's
                    // current culture.
                    var culture = new System.Globalization.CultureInfo("en-GB");
                    DateTime startDateTime = DateTime.Parse("1970,1,1", culture);

                    // For example, 86400000 milliseconds gives 2 January 1970.
                    DateTimeInUTCFormat = startDateTime.AddMilliseconds(milliseconds);
                }
            }
            catch
            {
                // Reached when AddMilliseconds leaves the DateTime range, for example with a huge
                // millisecond count. The result is then 0001-01-01, the same as for empty input.
                DateTimeInUTCFormat = new System.DateTime();
            }

            return DateTimeInUTCFormat;
        }

        /// <summary>
        /// Only the keys below are read. Properties such as ProductType, HasStorage, ReadRight,
        /// Edition and EncId keep their field defaults. A missing key leaves a property unchanged.
        /// A wrong-typed value throws inside its own try block and is ignored, so the remaining
        /// keys are still read.
        /// </summary>
        public virtual void FromJson(System.Collections.Generic.Dictionary<string, Object> JsonObj)
        {
            string key = "FirstName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.FirstName = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "LastName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.LastName = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "Email";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.Email = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "LastVisit";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // A non-string value throws at the cast and leaves LastVisit unchanged. A JSON
                    // null casts to null, and ConvertToDate then writes 0001-01-01.
                    string temp = (string)JsonObj[key];
                    this.LastVisit = ConvertToDate(temp);
                }
                catch (Exception)
                {

                }
            }

            key = "Created";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    string temp = (string)JsonObj[key];
                    this.Created = ConvertToDate(temp);
                }
                catch (Exception)
                {

                }

            }

            key = "AssignedServer";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.AssignedServer = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "UserGuid";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // A null value makes the Guid constructor throw ArgumentNullException, and
                    // malformed text throws FormatException. Both are swallowed, leaving UserGuid
                    // as it was.
                    this.UserGuid = new Guid((string)JsonObj[key]);
                }
                catch (Exception)
                {

                }
            }

            key = "IsAdmin";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // Unboxing succeeds only for a boxed bool. A string such as "true" throws, and
                    // IsAdmin keeps its value.
                    this.IsAdmin = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "IsGuest";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.IsGuest = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "TrialEndTime";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.TrialEndTime = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "IsActivated";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.IsActivated = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "IsDeleted";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.IsDeleted = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "DomainId";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.DomainId = new Guid((string)JsonObj[key]);
                }
                catch (Exception)
                {

                }
            }



            key = "IsRootAdmin";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.IsRootAdmin = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "Quota";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // Unboxing to long succeeds only when the boxed value is exactly a long. A
                    // boxed int or double throws InvalidCastException, and Quota keeps 1073741824.
                    this.Quota = (long)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "QuotaUsed";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.QuotaUsed = (long)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "EnforceQuotaOnClient";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.EnforceQuotaOnClient = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "IsADUser";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.IsADUser = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "UserType";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.UserType = (string)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "DisableClientSideCache";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.DisableClientSideCache = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "ForceVersioned";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.ForceVersioned = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }

            key = "ForceOffline";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.ForceOffline = (bool)JsonObj[key];
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Each key is a child element of node, so each user in a list reads its own fields.
        /// </summary>
        public virtual void FromXML(XmlNode node)
        {
            // A relative name matches only direct children of node, and the first match's
            // InnerText is used. An empty element gives "", which overwrites the property.
            string key = "FirstName";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.FirstName = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "LastName";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.LastName = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "Email";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.Email = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "LastVisit";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    // XML dates go through the same ConvertToDate path as JSON. So the element
                    // text "/Date(0)/" gives 1 January 1970.
                    string temp = node.SelectNodes(key).Item(0).InnerText;
                    this.LastVisit = ConvertToDate(temp);
                }
                catch (Exception)
                {

                }
            }

            key = "Created";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    string temp = node.SelectNodes(key).Item(0).InnerText;
                    this.Created = ConvertToDate(temp);
                }
                catch (Exception)
                {

                }

            }

            key = "AssignedServer";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.AssignedServer = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "UserGuid";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    // Guid parsing of the element text throws on malformed or empty text. The
                    // exception is swallowed and UserGuid is left unchanged.
                    this.UserGuid = new Guid(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "IsAdmin";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    // Boolean.Parse accepts "true" or "false" in any case, with surrounding
                    // whitespace. Text such as "1" or "yes" throws FormatException, which is
                    // ignored.
                    this.IsAdmin = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "IsGuest";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.IsGuest = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "TrialEndTime";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.TrialEndTime = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "IsActivated";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.IsActivated = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "IsDeleted";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.IsDeleted = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "DomainId";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.DomainId = new Guid(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }



            key = "IsRootAdmin";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.IsRootAdmin = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "Quota";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    // Non-numeric text or a value beyond the Int64 range throws. The exception is
                    // swallowed and Quota keeps its previous value.
                    this.Quota = long.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "QuotaUsed";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.QuotaUsed = long.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "EnforceQuotaOnClient";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.EnforceQuotaOnClient = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "IsADUser";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.IsADUser = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "UserType";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.UserType = node.SelectNodes(key).Item(0).InnerText;
                }
                catch (Exception)
                {

                }
            }

            key = "DisableClientSideCache";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.DisableClientSideCache = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "ForceVersioned";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.ForceVersioned = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }

            key = "ForceOffline";
            if (node.SelectNodes(key).Count > 0)
            {
                try
                {
                    this.ForceOffline = Boolean.Parse(node.SelectNodes(key).Item(0).InnerText);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Fields without an initializer start at the type default: null strings, false,
        /// Guid.Empty, and DateTime.MinValue for the two dates.
        /// </summary>
        string _firstname = null;
        string _lastname = null;
        string _email = null;
        DateTime _lastvisit;
        DateTime _created;
        string _assignserver = null;
        Guid _userguid;
        bool _isadmin;
        bool _isguest = false;
        string _trialendtime = "";
        bool _isactivated;
        bool _isdeleted;
        Guid _domainid;
        bool _isrootadmin = false;
        /// <summary>
        /// 1024 * 1024 * 1024 is 2^30 = 1073741824. It is computed in int arithmetic without
        /// overflow and then widened to long.
        /// </summary>
        long _quota = 1024 * 1024 * 1024;
        long _used = 286000000;
        string _ProductType = "GCLOUD";
        bool _HasStorage = true;
        bool _SnapshotBackup = true;
        bool _MountCloudStorage = true;
        string _Read = "";
        string _Write = "";
        bool _EnforceQuotaOnClient = true;
        string _Edition = "";
        string _Delete = "";
        string _List = "";
        string _MemberOf = "";
        string _Desc = "";
        string _Sid = "";
        bool _IsADUser = false;
        /// <summary>
        /// This string is kept as UserType whenever neither parser finds a "UserType" value.
        /// </summary>
        string _UserType = "9379F3BF-16C4-4B24-8FF7-5164142F0A47";
        bool _ispersonalaccount = false;
        bool _clientsidecachedisabled = false;
        bool _isbizaccount = false;
        string _InstanceId = "";
        bool _ForceVersioned = false;
		bool _ForceOffline = false;
        string _EncId = "";
        bool _TeamFolderOwner = false;
    }

    /// <summary>
    /// Plain data contract with no parsing code of its own. The strings stay null and Uid stays
    /// Guid.Empty until assigned.
    /// </summary>
    [DataContract(Namespace = "")]
    public class AppNode
    {
        [DataMember(Order = 0)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(Order = 1)]
        public Guid Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        [DataMember(Order = 2)]
        public string IconUrl
        {
            get { return iconUrl; }
            set { iconUrl = value; }
        }

        [DataMember(Order = 3)]
        public string ActionUrl
        {
            get { return actionUrl; }
            set { actionUrl = value; }
        }

        [DataMember(Order = 4)]
        public string SignupUrl
        {
            get { return signupUrl; }
            set { signupUrl = value; }
        }

        [DataMember(Order = 5)]
        public string Help
        {
            get { return help; }
            set { help = value; }
        }

        [DataMember(Order = 6)]
        public string Description
        {
            get { return desc; }
            set { desc = value; }
        }

        string name;
        Guid uid;
        string iconUrl;
        string actionUrl;
        string help;
        string desc;
        string signupUrl;
    }

    /// <summary>
    /// Plain data contract holding a name, a Guid and a URL string. Each stays at its type default
    /// until assigned.
    /// </summary>
    [DataContract(Namespace = "")]
    public class ServiceNode
    {
        [DataMember(Order = 0)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(Order = 1)]
        public Guid Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        [DataMember(Order = 2)]
        public string ServiceUrl
        {
            get { return serviceUrl; }
            set { serviceUrl = value; }
        }

        string name;
        Guid uid;
        string serviceUrl;
    }
}
