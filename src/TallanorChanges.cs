/*
 * Describes one file change entry and a result that carries a list of them. The list comes with a
 * user id and a delay that defaults to 30. The same entry type also fills the FileChanges list of
 * the poll result.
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
    /// <summary>
    /// UserId, FileName, ResolvedPath and HostId have no DataMember, so only the resolved ids, the
    /// email, the action and the trace fields are serialized. Ties on Order are broken by name,
    /// which gives ChangeId, ResolvedUserId, ResolvedFileName, UserEmail, Action, Trace, TraceTime.
    /// </summary>
    [DataContract(Namespace="")]
    public class GladFileChangeEntry
    {

        /// <summary>
        /// Backs the Trace property. m_TraceTime, declared lower down, backs TraceTime.
        /// </summary>
        private string m_Trace = "";

        private long m_ChangeId = 0;
        [DataMember(Order=0)]public long ChangeId
        {
            get { return m_ChangeId; }
            set { m_ChangeId = value; }
        }

        /// <summary>
        /// Stays local. Only ResolvedUserId goes over the wire.
        /// </summary>
        private String m_UserId;
        public String UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        private String m_ResolvedUserId;
        [DataMember(Order = 1)]public String ResolvedUserId
        {
            get { return m_ResolvedUserId; }
            set { m_ResolvedUserId = value; }
        }

        private String m_UserEmail;
        [DataMember(Order=2)]public String UserEmail
        {
            get { return m_UserEmail; }
            set { m_UserEmail = value; }
        }

        /// <summary>
        /// Stays local. Only ResolvedFileName goes over the wire.
        /// </summary>
        private String m_FileName;
        public String FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        private String m_ResolvedFileName;
        [DataMember(Order=2)]public String ResolvedFileName
        {
            get { return m_ResolvedFileName; }
            set { m_ResolvedFileName = value; }
        }

        private string m_Action;
        [DataMember(Order=3)]public String Action
        {
            get { return m_Action; }
            set { m_Action = value; }
        }

        private string m_TraceTime;
        [DataMember(Order = 3)]
        public String Trace
        {
            get { return m_Trace; }
            set { m_Trace = value; }
        }

        [DataMember(Order=4)]public String TraceTime
        {
            get { return m_TraceTime; }
            set { m_TraceTime = value; }
        }

        private String m_ResolvedPath;

        public String ResolvedPath
        {
            get { return m_ResolvedPath; }
            set { m_ResolvedPath = value; }
        }

        string m_HostId = "";
        public string HostId
        {
            get { return m_HostId;}
            set{ this.m_HostId = value; }
        }
    }


    [DataContract(Namespace="")]
    public class TallanorChangesResult : Result
    {
        private List<GladFileChangeEntry> _changes;
        [DataMember(Order = 3)]public List<GladFileChangeEntry> Changes
        {
            get { return _changes; }
            set { _changes = value; }
        }

        /// <summary>
        /// Shares Order 4 with Delay, so Delay is written first.
        /// </summary>
        private string _UserId;

        [DataMember(Order = 4)]public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// The unit of this delay is set by whatever reads it. This initializer and the
        /// deserialization hook below give it the same value.
        /// </summary>
        private int _Delay = 30;
        [DataMember(Order = 4)]public int Delay
        {
            get { return _Delay; }
            set { _Delay = value; }
        } 

        /// <summary>
        /// Deserialization skips field initializers, so the default Delay is set here.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            _Delay = 30;
        }

    }

}
