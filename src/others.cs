/*
 * Holds the data objects passed around for uploads, downloads, quota reports, peer shares, shares
 * and folder permissions. UploadResult and DownloadResult extend Result and fill themselves from a
 * parsed JSON dictionary in FromJson. The base class reads its part first; then each known key is
 * looked up in the dictionary Unwrap returns, and every key present sets the matching property.
 * The other classes are plain property bags whose serialized order comes from DataMember Order.
 * Three of them keep an expiry as a DateTime but expose it as a string that is parsed on set and
 * formatted as universal time on get.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Net;



namespace user
{
    /// <summary>
    /// Get start uploading request's result.
    /// </summary>
    [DataContract(Namespace = "")]
    public class UploadResult : Result
    {
        private string status;
        private string nextstep;
        private List<NamedValue> para;
        private List<NamedValue> meta;
        private List<NamedValue> signedmeta;
        private string url;
        private string method;
        private string _filename;
        private string _formpostfilefield;
        private bool _needsReport;
        private bool _ReportSizeChange;
        private List<NamedValue> postmeta;
        /// <summary>
        /// These initializers give false, 0 and empty strings only to objects built with new.
        /// DataContractSerializer runs no constructors or field initializers when it reads an
        /// object, so a deserialized instance holds null for any string its input omits.
        /// </summary>
        private bool _homedir = false;
        private bool _needsReportFullSize = false;
        private long _Reserved = 0;
        private string _VerStr = "";
        private string _DAREPwd = "";

        [DataMember(Order = 10)]
        public string Status
        {
            get { return status; }

            set
            {
                status = value;
            }
        }
        [DataMember(Order = 11)]
        public string NextStep
        {
            get { return nextstep; }
            set
            {
                nextstep = value;
            }
        }

        [DataMember(Order = 12)]
        public List<NamedValue> Para
        {
            get { return para; }
            set
            {
                para = value;
            }
        }

        [DataMember(Order = 13)]
        public bool IsHomeDirectory
        {
            get { return _homedir; }
            set
            {
                _homedir = value;
            }
        }

        [DataMember(Order = 14)]
        public List<NamedValue> Meta
        {
            get { return meta; }

            set
            {
                meta = value;
            }
        }
        [DataMember(Order = 15)]
        public string Url
        {
            get { return url; }

            set
            {
                url = value;
            }
        }
        [DataMember(Order = 16)]
        public string Method
        {
            get { return method; }

            set
            {
                method = value;
            }
        }

        [DataMember(Order = 17)]
        public List<NamedValue> SignedMeta
        {
            get { return signedmeta; }

            set
            {
                signedmeta = value;
            }
        }

        [DataMember(Order = 18)]
        public string FormPostFileName
        {
            get { return _filename; }

            set
            {
                _filename = value;
            }
        }
        [DataMember(Order = 19)]
        public string FormPostFileField
        {
            get { return _formpostfilefield; }

            set
            {
                _formpostfilefield = value;
            }
        }
        [DataMember(Order = 20)]
        public bool NeedsReport
        {
            get { return _needsReport; }

            set
            {
                _needsReport = value;
            }
        }

        /// <summary>
        /// Shares Order 20 with NeedsReport. DataContractSerializer orders equal values by member
        /// name, so NeedsReport is written before NeedsReportFullSize.
        /// </summary>
        [DataMember(Order = 20)]
        public bool NeedsReportFullSize
        {
            get { return _needsReportFullSize; }

            set
            {
                _needsReportFullSize = value;
            }
        }

        [DataMember(Order = 21)]
        public bool ReportSizeChange
        {
            get { return _ReportSizeChange; }

            set
            {
                _ReportSizeChange = value;
            }
        }

        [DataMember(Order = 22)]
        public long Reserved
        {
            get { return _Reserved; }

            set
            {
                _Reserved = value;
            }
        }

        [DataMember(Order = 23)]
        public string UploadVerStr
        {
            get { return _VerStr; }

            set
            {
                _VerStr = value;
            }
        }

        [DataMember(Order = 24)]
        public List<NamedValue> PostMeta
        {
            get { return postmeta; }

            set
            {
                postmeta = value;
            }
        }

        [DataMember(Order = 25)]
        public string DAREPwd
        {
            get { return _DAREPwd; }

            set
            {
                _DAREPwd = value;
            }
        }


        /// <summary>
        /// Only Para starts as an empty list. Meta, SignedMeta and PostMeta stay null until
        /// FromJson finds their keys or a caller sets them, so readers must check them for null.
        /// </summary>
        public UploadResult()
            : base()
        {
            para = new List<NamedValue>();

        }

        /// <summary>
        /// Fills this result from a parsed JSON object. A key that is absent leaves the current
        /// value unchanged, so parsing into a reused instance keeps values from earlier calls.
        /// DAREPwd and Reserved are not among the keys read here.
        /// </summary>
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            base.FromJson(JsonObj);
            // Reassigning JsonObj means base.FromJson saw the dictionary as passed, while every
            // lookup below reads the one Unwrap returns.
            JsonObj = Unwrap(JsonObj);
            // Each scalar cast sits in its own try. A value of the wrong type, such as a number
            // under Status, is dropped and parsing goes on with the next key. A JSON null is a
            // valid string cast and sets the property to null.
            string key = "Status";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    Status = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "NextStep";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    NextStep = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "Url";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    Url = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            // List keys are not guarded. The value must be a List<object> whose items are
            // Dictionary<string, object>, and each item is handed to NamedValue.FromJson. A
            // present key replaces the list the constructor built, so an empty JSON array leaves
            // Para empty. A null value or an item of another type throws out of FromJson, and the
            // properties read before it stay set.
            key = "Para";
            if (JsonObj.ContainsKey(key))
            {
                List<object> para2 = (List<object>)JsonObj[key];
                this.Para = new List<NamedValue>();
                foreach (object para in para2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)para);
                    this.Para.Add(nv);
                }
            }

            key = "Meta";
            if (JsonObj.ContainsKey(key))
            {
                List<object> meta2 = (List<object>)JsonObj[key];
                this.Meta = new List<NamedValue>();
                foreach (object meta in meta2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)meta);
                    this.Meta.Add(nv);
                }
            }

            // Unboxing needs a boxed bool. A JSON null throws NullReferenceException and the
            // string "true" throws InvalidCastException. Either is swallowed, so IsHomeDirectory
            // keeps its prior value, which is false on a new object.
            key = "IsHomeDirectory";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    IsHomeDirectory = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "Method";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.Method = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            // Parsed the same way as Para. A present key replaces any list set before, and a null
            // or mistyped value throws out of the method.
            key = "SignedMeta";
            if (JsonObj.ContainsKey(key))
            {
                List<object> meta2 = (List<object>)JsonObj[key];
                this.SignedMeta = new List<NamedValue>();
                foreach (object meta in meta2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)meta);
                    this.SignedMeta.Add(nv);
                }
            }


            key = "FormPostFileName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.FormPostFileName = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "FormPostFileField";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.FormPostFileField = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            // Like IsHomeDirectory, this and the next two flags need a boxed bool, or they keep
            // their previous value.
            key = "NeedsReport";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.NeedsReport = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "NeedsReportFullSize";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.NeedsReportFullSize = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "ReportSizeChange";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.ReportSizeChange = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "UploadVerStr";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.UploadVerStr = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            // PostMeta follows the same unguarded list scheme as Para and SignedMeta.
            key = "PostMeta";
            if (JsonObj.ContainsKey(key))
            {
                List<object> meta2 = (List<object>)JsonObj[key];
                this.PostMeta = new List<NamedValue>();
                foreach (object meta in meta2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)meta);
                    this.PostMeta.Add(nv);
                }
            }
        }


    }

    /// <summary>
    /// Get Start downloading request's result
    /// </summary>
    [DataContract(Namespace = "")]
    public class DownloadResult : Result
    {
        private HttpStatusCode _code;
        private string _description;
        private string _url;
        private List<NamedValue> _headers;
        private List<NamedValue> _meta;
        private string _DAREPwd = "";

        /// <summary>
        /// Orders 10 to 12 place these after Para (3) and Meta (4) in serialized output, though
        /// they are declared first.
        /// </summary>
        [DataMember(Order = 10)]
        public HttpStatusCode StatusCode { get { return _code; } set { _code = value; } }

        [DataMember(Order = 11)]
        public string StatusDescription { get { return _description; } set { _description = value; } }

        [DataMember(Order = 12)]
        public string Url { get { return _url; } set { _url = value; } }

        /// <summary>
        /// Para is backed by _headers, the same list AddHeader appends to.
        /// </summary>
        [DataMember(Order = 3)]
        public List<NamedValue> Para { get { return _headers; } set { _headers = value; } }

        [DataMember(Order = 4)]
        public List<NamedValue> Meta { get { return _meta; } set { _meta = value; } }

        [DataMember(Order = 25)]
        public string DAREPwd
        {
            get { return _DAREPwd; }

            set
            {
                _DAREPwd = value;
            }
        }

        /// <summary>
        /// StatusCode starts as OK. A JSON object with no StatusCode key, or one whose value fails
        /// the cast, therefore leaves the result reading as 200. Para and Meta start null.
        /// </summary>
        public DownloadResult()
        {
            _code = HttpStatusCode.OK;
            _description = null;
            _url = null;
            _headers = null;
        }

        /// <summary>
        /// Appends a name/value pair to Para under a lock on this instance, creating the list on
        /// first use. Two threads adding at once therefore do not each create a list and lose an
        /// entry. Only AddHeader takes this lock; assignments through Para or FromJson do not.
        /// Repeated names are kept as separate entries.
        /// </summary>
        public void AddHeader(string name, string value)
        {
            NamedValue nv = new NamedValue();
            nv.Name = name;
            nv.Value = value;
            lock (this)
            {
                if (_headers == null)
                {
                    _headers = new List<NamedValue>();
                }
                _headers.Add(nv);
            }
        }

        /// <summary>
        /// Follows the same scheme as UploadResult.FromJson. It reads StatusCode,
        /// StatusDescription, Url, Para and Meta from the unwrapped dictionary, and ignores any
        /// other key, DAREPwd included.
        /// </summary>
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);
            string key = "StatusCode";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // The value must be boxed as int. For 404 the casts give
                    // HttpStatusCode.NotFound, but a boxed long or double throws
                    // InvalidCastException, which is caught, so StatusCode stays at its previous
                    // value. Any int passes, even one with no named enum member.
                    StatusCode = (HttpStatusCode)(int)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "StatusDescription";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    StatusDescription = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "Url";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    Url = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            // A present Para key replaces every entry AddHeader collected before this call.
            key = "Para";
            if (JsonObj.ContainsKey(key))
            {
                List<object> para2 = (List<object>)JsonObj[key];
                this.Para = new List<NamedValue>();
                foreach (object para in para2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)para);
                    this.Para.Add(nv);
                }
            }

            key = "Meta";
            if (JsonObj.ContainsKey(key))
            {
                List<object> meta2 = (List<object>)JsonObj[key];
                this.Meta = new List<NamedValue>();
                foreach (object meta in meta2)
                {
                    NamedValue nv = new NamedValue();
                    nv.FromJson((Dictionary<string, object>)meta);
                    this.Meta.Add(nv);
                }
            }
        }

    }

    /// <summary>
    /// Guids starts as an empty list, but the setter accepts null, so code reading it after an
    /// assignment cannot assume a list.
    /// </summary>
    public class QuotaGuidsResult : Result
    {
        private List<Guid> _guids = new List<Guid>();

        public List<Guid> Guids
        {
            get { return _guids; }
            set
            {
                _guids = value;
            }
        }

        public QuotaGuidsResult() : base() { }

    }

    /// <summary>
    /// Activities starts empty and DeltaSize at zero. DeltaSize is stored as given and is not
    /// computed from the activities.
    /// </summary>
    public class QuotaActivityResult : Result
    {
        private List<QuotaActivity> _activities = new List<QuotaActivity>();
        private long _delta = 0;

        public List<QuotaActivity> Activities
        {
            get { return _activities; }
            set
            {
                _activities = value;
            }
        }

        public long DeltaSize
        {
            get { return _delta; }
            set
            {
                _delta = value;
            }
        }

        public QuotaActivityResult() : base() { }
    }

    /// <summary>
    /// Records one size change for a user and path: an old size and a new size, each with a
    /// DateTime beside it. No difference is stored; a caller computes it, so an old size of 1000
    /// and a new size of 1500 give a growth of 500.
    /// </summary>
    [DataContract(Namespace = "")]
    public class QuotaActivity
    {
        private Guid _guid;
        private string _path;
        private long _oldsize;
        private long _newsize;
        private DateTime _oldsizedate;
        private DateTime _newsizedate;

        [DataMember(Order = 0)]
        public Guid UserGuid
        {
            get { return _guid; }
            set
            {
                _guid = value;
            }
        }

        [DataMember(Order = 1)]
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
            }
        }

        [DataMember(Order = 2)]
        public long OldSize
        {
            get { return _oldsize; }
            set
            {
                _oldsize = value;
            }
        }

        /// <summary>
        /// Order 3 places OldSizeDate between OldSize and NewSize, so the wire order is size, date,
        /// size, date.
        /// </summary>
        [DataMember(Order = 3)]
        public DateTime OldSizeDate
        {
            get { return _oldsizedate; }
            set
            {
                _oldsizedate = value; 
            }
        }

        [DataMember(Order = 4)]
        public long NewSize
        {
            get { return _newsize; }
            set
            {
                _newsize = value;
            }
        }


        [DataMember(Order = 5)]
        public DateTime NewSizeDate
        {
            get { return _newsizedate; }
            set
            {
                _newsizedate = value;
            }
        }
    }


    /// <summary>
    /// Describes one published share of a file or directory: its id, name, owner, location,
    /// directory flag, creation time, memo, password and an expiry held in _expire but serialized
    /// through the ExpireTime string.
    /// </summary>
    [DataContract(Namespace = "")]
    public class PeerShare
    {
        private Guid _shareuid;
        private string _sharename;
        private Guid _publisher;
        private string _dir;
        private bool _isdir;
        private DateTime _created;
        private string _memo;
        private string _password;

        [DataMember(Order = 0)]
        public Guid ShareUid
        {
            get { return _shareuid; }
            set
            {
                _shareuid = value;
            }
        }
        [DataMember(Order = 1)]
        public string ShareName
        {
            get { return _sharename; }
            set
            {
                _sharename = value;
            }
        }

        [DataMember(Order = 2)]
        public Guid OwnerUid
        {
            get { return _publisher; }
            set
            {
                _publisher = value;
            }
        }

        [DataMember(Order = 3)]
        public string PathLocation
        {
            get { return _dir; }
            set
            {
                _dir = value;
            }
        }

        [DataMember(Order = 4)]
        public bool IsDir
        {
            get { return _isdir; }

            set
            {
                _isdir = value;
            }
        }

        [DataMember(Order = 5)]
        public DateTime CreateTime
        {
            get { return _created; }
            set
            {
                _created = value;
            }
        }
        /// <summary>
        /// Exposes _expire as a string. The getter converts it to UTC and formats it with the "u"
        /// pattern, yyyy-MM-dd HH:mm:ssZ. DateTime.Parse reads the trailing Z of such a string as
        /// UTC and returns local time, so a value written by the getter reads back as the same
        /// instant. Parse uses the current culture for other layouts.
        /// </summary>
        [DataMember(Order = 6)]
        public string ExpireTime
        {
            get { return _expire.ToUniversalTime().ToString("u"); }

            set
            {
                // Both a null and a string DateTime.Parse rejects set the expiry to DateTime.Now,
                // so the share reads as expiring at the moment the value was assigned. The parse
                // failure is only traced, not raised.
                if (value == null)
                    _expire = DateTime.Now;
                else
                {
                    try
                    {
                        _expire = DateTime.Parse(value);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        _expire = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the actual expiry. It has no DataMember, so DataContractSerializer leaves it out
        /// and only ExpireTime is written; XmlIgnore keeps XmlSerializer from writing it next to
        /// ExpireTime too. If never set it is DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime _expire { get; set; }


        [DataMember(Order = 7)]
        public string Memo
        {
            get { return _memo; }

            set
            {
                _memo = value;
            }
        }
        [DataMember(Order = 8)]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
            }
        }
    }

    /// <summary>
    /// Describes a share with its publisher, folder, dates and domain, plus switches for CIFS,
    /// sharing and caching. With new, CIFS and sharing start enabled and caching is not disabled.
    /// </summary>
    [DataContract(Namespace = "")]
    public class Share
    {
        private Guid _shareuid;
        private string _sharename;
        private Guid _publisher;
        private string _dir;
        private DateTime _created;
        private DateTime _expire;
        private Guid _domainid;
        private bool _EnableCifs = true;
        private bool _EnableSharing = true;
        private bool _DisableCache = false;
        private string _unc = null;
        private string _hostid = "";
        private long _quota = 0;
        private long _used = 0;

        /// <summary>
        /// EnableCifs, EnableSharing and DisableCache all carry Order 7. DataContractSerializer
        /// orders equal values by name, giving DisableCache, EnableCifs, EnableSharing, all after
        /// DomainId at 6.
        /// </summary>
        [DataMember(Order = 7)]
        public bool EnableCifs
        {
            get { return _EnableCifs; }

            set
            {
                _EnableCifs = value;
            }
        }

        [DataMember(Order = 7)]
        public bool EnableSharing
        {
            get { return _EnableSharing; }

            set
            {
                _EnableSharing = value;
            }
        }

        [DataMember(Order = 7)]
        public bool DisableCache
        {
            get { return _DisableCache; }

            set
            {
                _DisableCache = value;
            }
        }

        [DataMember(Order = 0)]
        public Guid ShareUid
        {
            get { return _shareuid; }
            set
            {
                _shareuid = value;
            }
        }
        [DataMember(Order = 1)]
        public string ShareName
        {
            get { return _sharename; }
            set
            {
                _sharename = value;
            }
        }

        [DataMember(Order = 2)]
        public Guid Publisher
        {
            get { return _publisher; }
            set
            {
                _publisher = value;
            }
        }
        [DataMember(Order = 3)]
        public string DirLocation
        {
            get { return _dir; }
            set
            {
                _dir = value;
            }
        }

        [DataMember(Order = 4)]
        public DateTime CreateTime
        {
            get { return _created; }
            set
            {
                _created = value;
            }
        }
        /// <summary>
        /// Unlike PeerShare, the expiry here is a plain DateTime member, so it is serialized as a
        /// DateTime rather than as a "u" formatted string.
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime ExpireTime
        {
            get { return _expire; }
            set
            {
                _expire = value;
            }
        }

        [DataMember(Order = 6)]
        public Guid DomainId
        {
            get { return _domainid; }
            set
            {
                _domainid = value;
            }
        }

        /// <summary>
        /// UNC, HostId, Quota and Used have no DataMember, so DataContractSerializer neither writes
        /// nor reads them. They keep whatever was set in memory.
        /// </summary>
        public string UNC 
        {
            get { return _unc; }
            set
            {
                _unc = value;
            }
        }

        public string HostId
        {
            get { return _hostid; }
            set
            {
                _hostid = value;
            }
        }

        /// <summary>
        /// Quota and Used are independent longs; nothing here keeps Used at or below Quota or
        /// treats zero specially.
        /// </summary>
        public long Quota
        {
            get { return _quota; }
            set
            {
                _quota = value;
            }
        }

        public long Used
        {
            get { return _used; }
            set
            {
                _used = value;
            }
        }
    }

    /// <summary>
    /// One grant of a share to a user email, with read, write and delete flags, an optional
    /// password, a public link and an expiry. Expiration maps to _expiration the same way
    /// PeerShare.ExpireTime maps to _expire.
    /// </summary>
    [DataContract(Namespace = "")]
    public class PeerShareACL
    {
        private Guid _pkid;
        private Guid _shareuid;
        private string _useremail;
        private bool _canwrite;
        private bool _canread;
        private bool _candelete;
        private string _password;
        private string _publiclink;
        private bool _mineexpired;
        private string displayexpiretime;

        [DataMember(Order = 0)]
        public Guid PkId
        {
            get { return _pkid; }
            set
            {
                _pkid = value;
            }
        }
        [DataMember(Order = 1)]
        public Guid ShareUid
        {
            get { return _shareuid; }
            set
            {
                _shareuid = value;
            }
        }

        [DataMember(Order = 2)]
        public string UserEmail
        {
            get { return _useremail; }
            set
            {
                _useremail = value;
            }
        }

        [DataMember(Order = 3)]
        public bool CanWrite
        {
            get { return _canwrite; }
            set
            {
                _canwrite = value;
            }
        }
        [DataMember(Order = 4)]
        public bool CanRead
        {
            get { return _canread; }
            set
            {
                _canread = value;
            }
        }

        [DataMember(Order = 5)]
        public bool CanDelete
        {
            get { return _candelete; }
            set
            {
                _candelete = value;
            }
        }
        [DataMember(Order = 6)]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
            }
        }
        /// <summary>
        /// The getter gives the UTC "u" form of _expiration. The setter parses with DateTime.Parse,
        /// and falls back to DateTime.Now on null or on a parse failure, which it traces.
        /// </summary>
        [DataMember(Order = 7)]
        public string Expiration
        {
            get { return _expiration.ToUniversalTime().ToString("u"); }
            set
            {
                if (value == null)
                    _expiration = DateTime.Now;
                else
                {
                    try
                    {
                        _expiration = DateTime.Parse(value);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        _expiration = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Carries no DataMember and is marked XmlIgnore, so only the Expiration string is
        /// serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime _expiration { get; set; }

        [DataMember(Order = 8)]
        public bool MineExpired
        {
            get { return _mineexpired; }

            set
            {
                 _mineexpired = value;
            }
        }

        /// <summary>
        /// DisplayExpireTime is a separate string and is not derived from _expiration. It shares
        /// Order 9 with PublicLink, so DisplayExpireTime is written first by name.
        /// </summary>
        [DataMember(Order = 9)]
        public string DisplayExpireTime
        {
            get { return displayexpiretime; }

            set
            {
                 displayexpiretime = value;
            }
        }

        [DataMember(Order = 9)]
        public string PublicLink
        {
            get { return _publiclink; }

            set
            {
                _publiclink = value;
            }
        }
    }


    /// <summary>
    /// A grant as seen by its recipient: the inherited PeerShareACL members plus details of the
    /// share and its owner. DataContractSerializer writes base members before derived ones, so the
    /// Order values here, starting at 9, rank only within this class. SharePassword and
    /// ShareExpireTime are kept apart from the inherited Password and Expiration, and the two pairs
    /// can hold different values.
    /// </summary>
    [DataContract(Namespace = "")]
    public class PeerShareReceived : PeerShareACL
    {
        private string _sharename;
        private string _dir;
        private bool _isdir;
        private DateTime _created;
        private string _memo;
        private string _password2;
        private string _firstname;
        private string _lastname;
        private string _owneremail;
        private Guid _owneruid;
        private bool _shareexpired;
        private long _filesize;

        [DataMember(Order = 9)]
        public string ShareName
        {
            get { return _sharename; }
            set
            {
                _sharename = value;
            }
        }

        [DataMember(Order = 10)]
        public string PathLocation
        {
            get { return _dir; }

            set
            {
                _dir = value;
            }
        }

        [DataMember(Order = 11)]
        public bool IsDir
        {
            get { return _isdir; }

            set
            {
                _isdir = value;
            }
        }

        [DataMember(Order = 12)]
        public DateTime CreateTime
        {
            get { return _created; }
            set
            {
                _created = value;
            }
        }
        /// <summary>
        /// Maps _expire2 the same way Expiration maps _expiration: the UTC "u" string on get, and
        /// DateTime.Parse on set with DateTime.Now used for null or unparseable input.
        /// </summary>
        [DataMember(Order = 13)]
        public string ShareExpireTime
        {
            get { return _expire2.ToUniversalTime().ToString("u"); }

            set
            {
                if (value == null)
                    _expire2 = DateTime.Now;
                else
                {
                    try
                    {
                        _expire2 = DateTime.Parse(value);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        _expire2 = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Carries no DataMember and is marked XmlIgnore, so only ShareExpireTime carries this
        /// value when serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime _expire2 { get; set; }

        [DataMember(Order = 14)]
        public string Memo
        {
            get { return _memo; }

            set
            {
                _memo = value;
            }
        }

        [DataMember(Order = 15)]
        public string SharePassword
        {
            get { return _password2; }

            set
            {
                _password2 = value;
            }
        }

        [DataMember(Order = 16)]
        public string FirstName
        {
            get { return _firstname; }

            set
            {
                _firstname = value;
            }
        }

        [DataMember(Order = 17)]
        public string LastName
        {
            get { return _lastname; }

            set
            {
                _lastname = value;
            }
        }

        [DataMember(Order = 18)]
        public string OwnerEmail
        {
            get { return _owneremail; }

            set
            {
                _owneremail = value;
            }
        }

        [DataMember(Order = 19)]
        public Guid OwnerUid
        {
            get { return _owneruid; }

            set
            {
                _owneruid = value;
            }
        }

        /// <summary>
        /// Shares Order 19 with OwnerUid, so it is written after OwnerUid by name. It is a stored
        /// flag and is not computed from _expire2.
        /// </summary>
        [DataMember(Order = 19)]
        public bool ShareExpired
        {
            get { return _shareexpired; }

            set
            {
                 _shareexpired = value;
            }
        }

        [DataMember(Order = 20)]
        public long FileSize
        {
            get { return this._filesize; }

            set
            {
                  this._filesize = value;
            }
        }

    }

    /// <summary>
    /// Per-user permission flags on a folder, keyed by a user id string. With new, every flag
    /// starts false.
    /// </summary>
    [DataContract(Namespace = "")]
    public class FolderACL
    {
        private string _userid;
        private bool _canwrite;
        private bool _canread;
        private bool _candelete;
        private bool _canlist;
        private bool _cachedisabled = false;

        [DataMember(Order = 0)]
        public string UserId
        {
            get { return _userid; }

            set
            {
                _userid = value;
            }
        }

        [DataMember(Order = 1)]
        public bool CanWrite
        {
            get { return _canwrite; }
            set
            {
                _canwrite = value;
            }
        }

        [DataMember(Order = 2)]
        public bool CanRead
        {
            get { return _canread; }
            set
            {
                _canread = value;
            }
        }

        [DataMember(Order = 3)]
        public bool CanDelete
        {
            get { return _candelete; }
            set
            {
                _candelete = value;
            }
        }

        [DataMember(Order = 4)]
        public bool CanList
        {
            get { return _cachedisabled; }

            set
            {
                _cachedisabled = value;
            }
        }

        [DataMember(Order = 5)]
        public bool CacheDisabled
        {
            get { return _canlist; }

            set
            {
                _canlist = value;
            }
        }
    }

}
