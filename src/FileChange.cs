/*
 * Defines four serializable shapes. One is a file-system change notice, one is a folder's
 * permission string, one is a periodic poll result, and one is a permission result. The poll
 * result gathers the others. It carries lists of change notices and folder permissions alongside
 * quota, usage and change-version counters. Its endpoints and polling interval come with it too,
 * so one reply holds everything a client needs. In each type, public fields hold the values and
 * the paired properties expose them to the serializer.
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
    /// Each M-prefixed property reads and writes the public field with the same name minus the
    /// prefix. Code can set either one and the result is the same.
    /// </summary>
    public class FileSysNotification
    {
        public FileSysOperationType OpType;
        public Guid OrigUserGuid;
        public string OrigHostId;

        public string OrigUserId = "unknown";
        [DataMember(Order=0)]public string MOrigUserId
        {
            get { return OrigUserId; }
            set { OrigUserId = value; }
        }


        /// <summary>
        /// Set once, when the object is built. MTimeStamp sends it as DateTime.ToString(), so its
        /// text format follows the current culture, and the property has no setter to read it back.
        /// </summary>
        public DateTime TimeStamp = System.DateTime.Now;
        [DataMember(Order=1)]public string MTimeStamp
        {
            get { return TimeStamp.ToString(); }
        }

        [DataMember(Order=2)]public FileSysOperationType MOpType
        {
            get { return OpType; }
            set { OpType = value; }
        }

        public string Target = "";
        [DataMember(Order=3)]public string MTarget
        {
            get { return Target; }
            set { Target = value; }
        }

        public string Desc = "";
        [DataMember(Order=4)]public string MDesc
        {
            get { return Desc; }
            set { Desc = value; }
        }

        [DataMember(Order=5)]public Guid MOrigUserGuid
        {
            get { return this.OrigUserGuid; }
            set { this.OrigUserGuid = value; }
        }

        /// <summary>
        /// Also taken at construction, as a Windows file time: a UTC count of 100-nanosecond
        /// intervals. Two notices built later therefore usually carry larger values.
        /// </summary>
        public long Index = System.DateTime.Now.ToFileTime();

        [DataMember(Order=6)]public long MIndex
        {
            get { return Index; }
            set { Index = value; }
        }

        [DataMember(Order=7)]public string MOrigHostId
        {
            get { return this.OrigHostId; }
            set { this.OrigHostId = value; }
        }

        public String  FileList = "";
        [DataMember(Order=8)]public String  MFileList
        {
            get { return FileList; }
            set { FileList = value; }
        }
        
    }


    /// <summary>
    /// Only Location and FolderPerms are exposed as properties. m_Acls has no property, so code
    /// must reach it through the public field.
    /// </summary>
    public class FolderAcls
    {
        public string m_Location = "";
        public List<FolderACL> m_Acls = null;

        public string m_PemStr = null;

        [DataMember(Order = 0)]
        public string Location
        {
            get { return this.m_Location; }
            set { this.m_Location = value; }
        }

        [DataMember(Order = 0)]
        public string FolderPerms
        {
            get { return this.m_PemStr; }
            set { this.m_PemStr = value; }
        }

    }

    /// <summary>
    /// The counters and lists default to zero and null. A poll reply that omits a member leaves
    /// that default in place.
    /// </summary>
    [DataContract(Namespace = "")]
    public class SysPollResult : Result
    {

        private long quota = 0;
        [DataMember(Order = 0)]public long Quota
        {
            get { return quota; }
            set { quota = value; }
        }

        private long used = 0;
        [DataMember(Order = 1)]public long Used
        {
            get { return used; }
            set { used = value; }
        }

        private long changever = 0;
        [DataMember(Order = 2)]public long ChangeVer
        {
            get { return changever; }
            set { changever = value; }
        }

        private long dchangever = 0;
        [DataMember(Order = 3)]public long DChangeVer
        {
            get { return dchangever; }
            set { dchangever = value; }
        }

        private List<FolderAcls> facls = null;
        [DataMember(Order = 4)]public List<FolderAcls> Permissions
        {
            get { return facls; }
            set { facls = value; }
        }

        private List<FileSysNotification> changes = null;
        [DataMember(Order = 5)]public List<FileSysNotification> Changes
        {
            get { return changes; }
            set { changes = value; }
        }

        /// <summary>
        /// The unit of this interval is set by whatever reads it. Both this initializer and the
        /// deserialization hook below give it the same value.
        /// </summary>
        private long pollinterval = 10000;
        [DataMember(Order = 6)]public long PollingInterval
        {
            get { return pollinterval; }
            set { pollinterval = value; }
        }

        /// <summary>
        /// Deserialization skips field initializers, so the default PollingInterval is set here.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            pollinterval = 10000;
        }

        private List<FileSysNotification> selfchanges = null;
        /// <summary>
        /// Shares Order 6 with PollingInterval. Members with equal Order are written
        /// alphabetically, so PollingInterval comes first. In the same way, NSEndPoint comes before
        /// PortalEndPoint at Order 7.
        /// </summary>
        [DataMember(Order = 6)]public List<FileSysNotification> SelfChanges
        {
            get { return selfchanges; }
            set { selfchanges = value; }
        }

        private string nsendpoint = "";
        [DataMember(Order = 7)]public string NSEndPoint
        {
            get { return nsendpoint; }
            set { nsendpoint = value; }
        }

        private string portalendpoint = "";
        [DataMember(Order = 7)]public string PortalEndPoint
        {
            get { return portalendpoint; }
            set { portalendpoint = value; }
        }

        private List<GladFileChangeEntry> _changes;
        [DataMember(Order = 8)]public List<GladFileChangeEntry> FileChanges
        {
            get { return _changes; }
            set { _changes = value; }
        }

    }


    [DataContract(Namespace="")]
    public class PermResult : Result
    {
        /// <summary>
        /// The four flags are combined with bitwise OR into one mask. This default applies only to
        /// instances built with new, because DataContractSerializer does not run field
        /// initializers.
        /// </summary>
        private uint perm = FileItemPermFlag.GLAD_PERM_READ |
                                                    FileItemPermFlag.GLAD_PERM_WRITE |
                                                    FileItemPermFlag.GLAD_PERM_DELETE |
                                                    FileItemPermFlag.GLAD_PERM_LIST;
        [DataMember(Order=1)]public uint Perm
        {
            get { return perm; }
            set { perm = value; }
        }

        private long changever = 0;
        [DataMember(Order=2)]public long ChangeVer
        {
            get { return changever; }
            set { changever = value; }
        }

        private long dchangever = 0;
        [DataMember(Order=3)]public long DChangeVer
        {
            get { return dchangever; }
            set { dchangever = value; }
        }

    }

}
