/*
 * Wraps a list of search result nodes as the Contents member of a result.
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
    public class GladSearchResult : Result
    {
        /// <summary>
        /// Null until it is set or deserialized, so an empty search is not always an empty list.
        /// </summary>
        private List<GladSearchResultNode> m_Results = null;

        [DataMember(Order=0)]public List<GladSearchResultNode> Contents
        {
            get { return m_Results; }
            set { m_Results = value; }
        }
     

    }
}
