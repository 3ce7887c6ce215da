/*
 * Reports three yes/no properties of a folder. Each is false until it is set.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    [DataContract(Namespace="")]
    public class TallanorFolderInfo : Result
    {
        /// <summary>
        /// All three flags use Order 1, so they are written alphabetically: CanShare, IsTeamFolder,
        /// Subsrcibed. The name stays as spelled, since it is the serialized member name.
        /// </summary>
        private bool m_Subsrcibed = false;
        [DataMember(Order=1)]public Boolean Subsrcibed
        {
            get { return m_Subsrcibed; }
            set { m_Subsrcibed = value; }
        }
        private bool m_CanShare = false;
        [DataMember(Order = 1)]
        public Boolean CanShare
        {
            get { return m_CanShare; }
            set { m_CanShare = value; }
        }

        private bool m_IsTeamFolder = false;
        [DataMember(Order = 1)]
        public Boolean IsTeamFolder
        {
            get { return m_IsTeamFolder; }
            set { m_IsTeamFolder = value; }
        }

    }
}
