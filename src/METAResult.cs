/*
 * Defines a name/value pair that can also fill itself from a parsed JSON dictionary, and a variant
 * that adds the owning user's GUID. It also defines a result that carries a list of pairs plus an
 * Empty flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    [DataContract(Namespace="")]
    public class NamedValue
    {
        private string _name = "";
        [DataMember(Order = 0)]public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _value = "";
        [DataMember(Order = 1)]public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private Guid _guid = Guid.Empty;
        [DataMember(Order = 2)]public Guid NvGuid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Taken when the object is built with new. A deserialized pair gets its time from the
        /// payload instead.
        /// </summary>
        private DateTime _lastaccess = DateTime.Now;
        [DataMember(Order = 3)]public DateTime LastAccessTime
        {
            get { return _lastaccess; }
            set { _lastaccess = value; }
        }

        /// <summary>
        /// Reads only Name and Value. NvGuid and LastAccessTime keep their current values. A
        /// missing key leaves the field as it was. A value that is not a string throws
        /// InvalidCastException, which is caught, so that field is left unchanged. A JSON null sets
        /// the field to null.
        /// </summary>
        public virtual void FromJson(Dictionary<string, object> JsonObj)
        {
            String key = "Name";

            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.Name = (String)JsonObj[key];
                }
                catch (Exception ) { }
            }

            key = "Value";

            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    this.Value = (String)JsonObj[key];
                }
                catch (Exception ) { }
            }
        }
    }

    [DataContract(Namespace="")]
    public class NamedValueWithOwner : NamedValue
    {
         
        /// <summary>
        /// In a derived contract, the base members are written first, so UserGuid follows all four
        /// NamedValue members even though it reuses Order 3.
        /// </summary>
        private Guid _userguid;
        [DataMember(Order=3)]public Guid UserGuid
        {
            get { return _userguid; }
            set { _userguid = value; }
        }

    }


    [DataContract(Namespace="")]
    public class MetaResult : Result
    {

        private List<NamedValue> _meta = null;
        [DataMember(Order = 3)]public List<NamedValue> MetaList
        {
            get { return _meta; }
            set { _meta = value; }
        }

        /// <summary>
        /// Sent as its own flag, separately from MetaList, which may still be null.
        /// </summary>
        private bool _empty = false;
        [DataMember(Order = 4)]public bool Empty
        {
            get { return _empty; }
            set { _empty = value; }
        }

    }
}
