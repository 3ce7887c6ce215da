/*
 * Wraps the list of peer shares received as ACLList. It is null until it is set or deserialized.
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
    [DataContract(Namespace = "")]
    public class PeerReceivedResult : Result
    {
        private List<PeerShareReceived> _meta = null;
        [DataMember(Order = 3)]
        public List<PeerShareReceived> ACLList
        {
            get { return _meta; }
            set { _meta = value; }
        }

    }
}
