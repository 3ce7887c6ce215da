/*
 * Wraps a list of peer shares as ShareList. It is null until it is set or deserialized.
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
    public class PeerShareResult : Result
    {
        private List<PeerShare> _meta = null;
        [DataMember(Order = 3)]public List<PeerShare> ShareList
        {
            get { return _meta; }
            set { _meta = value; }
        }
    }
}
