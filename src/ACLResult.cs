/*
 * Reads a share access-control list out of a parsed JSON dictionary, after the base result type
 * has read its own fields from the same dictionary.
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
    public class ACLResult : Result
    {
        private List<ShareACL> _meta = null;
        [DataMember(Order = 3)]public List<ShareACL> ACLList
        {
            get { return _meta; }
            set { _meta = value; }
        }

        /// <summary>
        /// The base reader gets the dictionary as received, and ACLList is read from the one Unwrap
        /// returns. If the key is absent, ACLList keeps its prior value, which is null on a new
        /// instance. An empty array gives an empty list. A non-list value, or an element that is
        /// not a dictionary, throws InvalidCastException out of this method.
        /// </summary>
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            String key = "ACLList";

            if ( JsonObj.ContainsKey(key))
            {
                List<Object> Arr = (List<Object>)JsonObj[key];
                this.ACLList = new List<ShareACL>();

                foreach (Object obj in Arr)
                {
           
                    ShareACL aclEntry = new ShareACL();
                    aclEntry.FromJson((Dictionary<string, object>)obj);
                    this.ACLList.Add(aclEntry);
 
                }
          }
        }

    }
}
