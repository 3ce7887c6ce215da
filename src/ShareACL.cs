/*
 * Defines one access-control entry that links a share to a user, with allow/deny, read and write
 * flags, the user's name and email, a key and an SID string. An entry can be filled by
 * DataContractSerializer through the ordered data members or by FromJson from a dictionary of
 * already parsed JSON values. Owner is computed from AllowDeny and is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace user
{
    [DataContract(Namespace = "")]
    public class ShareACL
    {
        private long _pkid;

        /// <summary>
        /// Pkid for DTO
        /// </summary>
        [DataMember(Order = 0)]
        public long PkId
        {
            get { return _pkid; }
            set { _pkid = value; }
        }

        private Guid _shareuid;

        [DataMember(Order = 1)]
        public Guid ShareUid
        {
            get { return _shareuid; }
            set { _shareuid = value; }
        }

        private Guid _useruid;

        [DataMember(Order = 2)]
        public Guid UserUid
        {
            get { return _useruid; }
            set { _useruid = value; }
        }

        private bool _allowdeny;

        /// <summary>
        /// true - allow
        /// false deny
        /// </summary>
        [DataMember(Order = 3)]
        public bool AllowDeny
        {
            get { return _allowdeny; }
            set { _allowdeny = value; }
        }

        private bool _canwrite;

        [DataMember(Order = 4)]
        public bool CanWrite
        {
            get { return _canwrite; }
            set { _canwrite = value; }
        }

        private bool _canread;

        [DataMember(Order = 5)]
        public bool CanRead
        {
            get { return _canread; }
            set { _canread = value; }
        }

        private string _firstname;

        /// <summary>
        /// User Firstname
        /// </summary>
        [DataMember(Order = 6)]
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        private string _lastname;

        /// <summary>
        /// User Lastname
        /// </summary>
        [DataMember(Order = 7)]
        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        private string _email;

        /// <summary>
        /// User Email
        /// </summary>
        [DataMember(Order = 8)]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// SID starts as "*" for objects built with new, and FromJson overwrites it only when the
        /// dictionary has an SID key holding a string or null.
        /// </summary>
        private string _sid = "*";
        [DataMember(Order = 9)]
        public string SID
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// True exactly when AllowDeny is false; it has no setter, so it always follows the last
        /// value given to AllowDeny.
        /// </summary>
        public bool Owner
        {
            get { return !this._allowdeny; }
        }

        /// <summary>
        /// Reads each of the ten known keys on its own. An absent key leaves its property
        /// unchanged, and a value that fails to cast or parse is caught by its own handler, so the
        /// remaining keys still load. A null JsonObj is the one case that throws, because
        /// ContainsKey runs outside the try blocks.
        /// </summary>
        public virtual void FromJson(System.Collections.Generic.Dictionary<string, object> JsonObj)
        {
            string name = "PkId";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    // This is an unboxing cast, so it succeeds only for a boxed long; a boxed int
                    // 5, for example, throws InvalidCastException and PkId keeps its previous
                    // value.
                    PkId = (long)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "ShareUid";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    // A malformed string throws FormatException and a null value throws
                    // ArgumentNullException; both are caught, leaving ShareUid as it was.
                    ShareUid = new Guid((string)JsonObj[name]);
                }
                catch (Exception)
                {
                }
            }
            name = "UserUid";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    UserUid = new Guid((string)JsonObj[name]);
                }
                catch (Exception)
                {
                }
            }
            name = "AllowDeny";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    // A null or non-bool value throws when unboxed to bool, so AllowDeny changes
                    // only for an actual boolean; CanWrite and CanRead below work the same way.
                    AllowDeny = (bool)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "CanWrite";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    CanWrite = (bool)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "CanRead";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    CanRead = (bool)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "FirstName";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    // Unlike the bool and Guid cases, a null value casts cleanly to string, so an
                    // explicit null clears FirstName, while a non-string value throws and is
                    // ignored.
                    FirstName = (string)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "LastName";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    LastName = (string)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "Email";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    Email = (string)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
            name = "SID";
            if (JsonObj.ContainsKey(name))
            {
                try
                {
                    SID = (string)JsonObj[name];
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
