/*
 * Wraps a single group as the Group member of a result. It is null until it is set or
 * deserialized.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    [DataContract(Namespace="")]
    public class TallanorGroupResult : Result
    {
        private TallanorGroup _g = null;
        [DataMember(Order = 3)]public TallanorGroup Group
        {
            get { return _g; }
            set { _g = value; }
        }
    }

}
