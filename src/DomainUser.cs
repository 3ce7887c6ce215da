/*
 * Holds a user's email and a list of name/value attributes, and creates the list only when the
 * first attribute is added.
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
    public class DomainUser
    {
        private string _email;
        [DataMember(Order=0)]public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        private List<NamedValue> _attribute;
        [DataMember(Order=1)]public List<NamedValue> Attributes
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        /// <summary>
        /// DataContractSerializer does not call this constructor. A deserialized instance whose
        /// payload has no Email therefore holds null here, not the empty string.
        /// </summary>
        public DomainUser()
        {
            _email = "";
            _attribute = null;    
        }

        /// <summary>
        /// The first call creates the attribute list under a lock on this instance. Attributes
        /// stays null until then, so readers must check it for null.
        /// </summary>
        public void AddAttribute(String name, String value)
        {
            NamedValue nv = new NamedValue();
            nv.Name = name;
            nv.Value = value;

            lock (this)
            {
                if (_attribute == null)
                    _attribute = new List<NamedValue>();
            }

            _attribute.Add(nv);
        }

    }


}
