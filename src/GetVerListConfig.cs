/*
 * Carries five string settings as one result: a path, two configuration strings, a token and a
 * domain id. Each starts as the empty string.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    /// <summary>
    /// Orders 0 through 4 follow the declaration order, so the members are written Path,
    /// HomeConfig, StorConfig, Token, DomainId. They come after any members of the base result.
    /// </summary>
    [DataContract(Namespace = "")]
    public class GetVerListConfig : Result
    {

        private string _Path = "";
        [DataMember(Order = 0)]public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        private string _HomeConfig = "";
        [DataMember(Order = 1)]public string HomeConfig
        {
            get { return _HomeConfig; }
            set { _HomeConfig = value; }
        }

        private string _StorConfig = "";
        [DataMember(Order = 2)]public string StorConfig
        {
            get { return _StorConfig; }
            set { _StorConfig = value; }
        }

        private string _Token = "";
        [DataMember(Order = 3)]public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        private string _DomainId = "";
        [DataMember(Order = 4)]public string DomainId
        {
            get { return _DomainId; }
            set { _DomainId = value; }
        }

    }
}
