/*
 * Returns a peer share together with its access-control entries.
 */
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
    public class PeerACLResult : Result
    {
        /// <summary>
        /// Shares Order 2 with ACLList, so ACLList is written before ShareObject by alphabetical
        /// tie-break. Both are null until they are set.
        /// </summary>
        private PeerShare _ShareObject = null;
        [DataMember(Order = 2)]public PeerShare ShareObject
        {
            get { return _ShareObject; }
            set { _ShareObject = value; }
        }


        private List<PeerShareACL> _meta = null;
        [DataMember(Order = 2)]public List<PeerShareACL> ACLList
        {
            get { return _meta; }
            set { _meta = value; }
        }
    }
}
