/*
 * Defines share permission records for a user and an extended system view, plus result types that
 * carry lists of each. ShareForSys inherits every ShareForUser member and adds domain, publisher,
 * config, directory and subscription data. DataContractSerializer writes inherited members before
 * derived ones, so the repeated Order values 7 and 8 do not conflict across the two classes. Owner
 * is computed from AllowDeny and is not a data member, so it is never serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class ShareForUser
    {
        private Guid _shareuid;

        [DataMember(Order = 0)]
        public Guid ShareUid
        {
            get { return _shareuid; }
            set { _shareuid = value; }
        }


        private bool _allowdeny;

        /// <summary>
        /// true - allow
        /// false deny
        /// </summary>
        [DataMember(Order = 1)]
        public bool AllowDeny
        {
            get { return _allowdeny; }
            set { _allowdeny = value; }
        }


        private bool _canwrite;

        [DataMember(Order = 2)]
        public bool CanWrite
        {
            get { return _canwrite; }
            set { _canwrite = value; }
        }


        private bool _canread;

        [DataMember(Order = 3)]
        public bool CanRead
        {
            get { return _canread; }
            set { _canread = value; }
        }

        private string _sharename;

        [DataMember(Order = 4)]
        public string ShareName
        {
            get { return _sharename; }
            set { _sharename = value; }
        }

        private DateTime _created;

        [DataMember(Order = 5)]
        public DateTime CreateDate
        {
            get { return this._created; }
            set { _created = value; }
        }


        private DateTime _expire;

        [DataMember(Order = 6)]
        public DateTime Expiration
        {
            get { return this._expire; }
            set { _expire = value; }
        }

        private bool _canshare;

        [DataMember(Order = 7)]
        public bool CanShare
        {
            get { return _canshare; }
            set { _canshare = value; }
        }


        /// <summary>
        /// DisableCache is set to false explicitly, which matches the default the other bool fields
        /// already get.
        /// </summary>
        private bool _disablecache = false;

        /// <summary>
        /// Disable Cache
        /// </summary>
        [DataMember(Order = 8)]
        public bool DisableCache
        {
            get { return _disablecache; }
            set { _disablecache = value; }
        }

        /// <summary>
        /// Copies the nine data members one at a time through their setters; a null su throws
        /// NullReferenceException, and passing a ShareForSys copies only its ShareForUser part.
        /// </summary>
        public ShareForUser(ShareForUser su)
        {
            this.AllowDeny = su.AllowDeny;
            this.ShareUid = su.ShareUid;
            this.CanWrite = su.CanWrite;
            this.CanRead = su.CanRead;
            this.ShareName = su.ShareName;
            this.CreateDate = su.CreateDate;
            this.Expiration = su.Expiration;
            this.CanShare = su.CanShare;
            this.DisableCache = su.DisableCache;
        }

        public ShareForUser() { }

        /// <summary>
        /// Owner is the inverse of AllowDeny: an allow record (true) reports false, and a deny
        /// record (false) reports true.
        /// </summary>
        public bool Owner
        {
            get { return !this._allowdeny; }
        }
    }

    [DataContract(Namespace = "")]
    public class ShareForSys : ShareForUser
    {

        private Guid _domainid;
        /// <summary>
        /// Order 7 and 8 here rank DomainId and PublisherId only among ShareForSys's own members.
        /// </summary>
        [DataMember(Order = 7)]
        public Guid DomainId
        {
            get { return _domainid; }
            set { _domainid = value; }
        }

        private Guid _publisherid;
        [DataMember(Order = 8)]
        public Guid PublisherId
        {
            get { return _publisherid; }
            set { _publisherid = value; }
        }

        private string _config;
        [DataMember(Order = 9)]
        public string Config
        {
            get { return _config; }
            set { _config = value; }
        }

        private string _dir;
        [DataMember(Order = 10)]
        public string Dir
        {
            get { return _dir; }
            set { _dir = value; }
        }

        private bool _subscribed;
        [DataMember(Order = 11)]
        public bool Subscribed
        {
            get { return _subscribed; }
            set { _subscribed = value; }
        }

    }

    [DataContract(Namespace = "")]

    public class ShareForSysResult : Result
    {

        /// <summary>
        /// ShareList starts null and stays null when nothing assigns it or the payload omits it, so
        /// readers must check it before iterating.
        /// </summary>
        private List<ShareForSys> _meta = null;
        [DataMember(Order = 3)]
        public List<ShareForSys> ShareList { get { return _meta; } set { _meta = value; } }

    }

    [DataContract(Namespace = "")]

    public class ShareForUserResult : Result
    {

        private List<ShareForUser> _meta = null;
        [DataMember(Order = 3)]
        public List<ShareForUser> ShareList { get { return _meta; } set { _meta = value; } }

    }
}
