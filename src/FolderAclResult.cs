/*
 * Wraps a single FolderACL as the MetaList member of a result. It is null until it is set or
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
    public class FolderAclResult : Result
    {
        private FolderACL _meta = null;
        [DataMember(Order = 3)]public FolderACL MetaList
        {
            get { return _meta; }
            set { _meta = value; }
        }
    }
}
