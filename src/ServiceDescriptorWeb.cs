/*
 * Defines data objects that a web service layer serializes or fills from parsed JSON: a storage
 * and share descriptor, an echo of request details, a status record for a quota full scan, and
 * several login and ticket results derived from Result. The descriptor is shaped for XmlSerializer
 * and can be built from either of two share records. CopyFields copies another descriptor through
 * the descriptor's own setters, and several of its properties alias the same backing fields. The
 * data-contract classes fix their wire layout with DataMember Order, and DataContractSerializer
 * breaks ties by member name. Three Result subclasses override FromJson to run the base parse and
 * then read or derive their own values, ignoring any value that fails to convert. Callers update
 * the scan status object in place: AddSuffix keeps a per-suffix tally and reset clears part of the
 * counters.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;

using System.Net;


namespace user
{
    /// <summary>
    /// Describes one storage service or share, which XmlSerializer writes under the root element
    /// StorageDescriptor. Public read/write properties and public fields are candidates for XML,
    /// but members marked XmlIgnore stay out. The access flags, IsDir, FileSize and the Publisher_
    /// aliases therefore exist only in memory.
    /// </summary>
    [XmlRoot("StorageDescriptor")]
    public class TallanorStorageDescriptor : XMLBaseObject
    {
        //ServiceType = 7, TallanorPeerToPeerShare

        string _serviceName = "Tallanor Storage";

        /// <summary>
        /// Every instance gets a fresh default ACE, and the two share constructors copy their read
        /// and write flags into it. It is XmlIgnore and CopyFields does not copy it, so a copied or
        /// deserialized descriptor keeps the default flags.
        /// </summary>
        [XmlIgnore]
        public ACE AccessControl = new ACE();

        /// <summary>
        /// Stored as a System.Guid but exposed only as a string through Guid, so the text always
        /// comes from ToString and is reparsed on every set.
        /// </summary>
        System.Guid _serviceGuid = System.Guid.Empty;
        [DataMember(Order = 0)]
        public string Name
        {
            get{return _serviceName;}
            set{_serviceName = value;}
        }
        [DataMember(Order = 1)]
        public string Guid
        {
            get{return _serviceGuid.ToString();}
            // new Guid throws on null or on text that is not a recognised GUID format. The
            // assignment then never happens and the previous GUID stays in place.
            set{_serviceGuid = new Guid(value);}
        }
        string _serviceEndpoint = "";
        [DataMember(Order = 2)]
        public string Endpoint
        {
            get { return _serviceEndpoint; }
            set { _serviceEndpoint = value; }
        }

        int _serviceType = 0;

        /// <summary>
        /// This has no DataMember attribute, but as a public read/write property XmlSerializer
        /// still includes it. Both share constructors set it to 7.
        /// </summary>
        public int ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        bool _isDir;
        [XmlIgnore]
        public bool IsDir
        {
            get { return _isDir; }
            set { _isDir = value; }
        }

        long _fileSize;
        [XmlIgnore]
        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        int _quota = 0;

        [DataMember(Order = 4)]
        public int Quota
        {
            get { return _quota; }
            set { _quota = value; }
        }
        /// <summary>
        /// Starts at DateTime.MaxValue and is reachable only through the Expire string.
        /// </summary>
        DateTime _expires = DateTime.MaxValue;

        [DataMember(Order = 5)]
        public string Expire
        {
            // Format "u" renders the UTC time as yyyy-MM-dd HH:mm:ssZ in whole seconds, so
            // fractional seconds are dropped; a time ending in .750 seconds comes back without the
            // .750.
            get { return _expires.ToUniversalTime().ToString("u"); }
            set
            {
                // A null value does not clear the expiry; it sets the expiry to the local time of
                // the assignment.
                if (value == null)
                {
                    _expires = DateTime.Now;
                    return;
                }
                try
                {
                    // DateTime.Parse follows the current culture. The getter's "u" text ends in Z,
                    // which Parse turns into local time, and the getter converts back to UTC, so a
                    // get/set round trip keeps the same instant to the second.
                    _expires = DateTime.Parse(value);
                }
                catch (Exception e)
                {
                    // An unparsable string is only traced and, like null, sets the expiry to now;
                    // for example, assigning "soon" yields the time of the assignment.
                    Trace.WriteLine(e.Message);
                    _expires = DateTime.Now;
                }
            }
        }
        
        string _alias = "";

        [DataMember(Order = 6)]
        public string NameAlias
        {
            get { return _alias; }
            set { _alias = value; }
        }
        
        string _username = null;

        [DataMember(Order = 7)]
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }

        string _accessid = null;

        [DataMember(Order = 8)]
        public string AccessKeyId
        {
            get { return _accessid; }
            set { _accessid = value; }
        }

        string _secretkey = null;

        [DataMember(Order = 9)]
        public string SecretKey
        {
            get { return _secretkey; }
            set { _secretkey = value; }
        }
        string _bucket = "";

        [DataMember(Order = 10)]
        public string Bucket
        {
            get { return _bucket; }
            set { _bucket = value; }
        }
        string _folder = null;

        [DataMember(Order = 11)]
        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }
        string _vendorData = null;

        [DataMember(Order = 12)]
        public string VendorData
        {
            get { return _vendorData; }
            set { _vendorData = value; }
        }
        string _Loc = null;

        [DataMember(Order = 12)]
        public string Loc
        {
            get { return _Loc; }
            set { _Loc = value; }
        }
        string _LocalMode = null;

        [DataMember(Order = 12)]
        public string LocalMode
        {
            get { return _LocalMode; }
            set { _LocalMode = value; }
        }
        
        string _accesspoint = null;

        [DataMember(Order = 13)]
        public string AccessPoint
        {
            get { return _accesspoint; }
            set { _accesspoint = value; }
        }

        string _region = null;

        [DataMember(Order = 14)]
        public string StorageRegion
        {
            get { return _region; }
            set { _region = value; }
        }

        string _storageName = null;

        [DataMember(Order = 15)]
        public string StorageName
        {
            get { return _storageName; }
            set { _storageName = value; }
        }
        string _StorageType = null;

        [DataMember(Order = 15)]
        public string StorageType
        {
            get { return _StorageType; }
            set { _StorageType = value; }
        }
        string _HostId = null;

        [DataMember(Order = 15)]
        public string HostId
        {
            get { return _HostId; }
            set { _HostId = value; }
        }
        string _ImpersonationMode = null;
        [DataMember(Order = 15)]
        public string ImpersonationMode
        {
            get { return _ImpersonationMode; }
            set { _ImpersonationMode = value; }
        }

        bool _DARE = false;
        [DataMember(Order = 16)]
        public bool DataAtRestEncryption
        {
            get { return _DARE; }
            set { _DARE = value; }
        }

        public TallanorStorageDescriptor()
        {
        }
        
        /// <summary>
        /// Builds a peer-share descriptor: the publisher id goes through Publisher_UserGuid into
        /// the AccessKeyId field, the share name into Name and the directory into Folder.
        /// </summary>
        public TallanorStorageDescriptor(ShareForSys share)
        {
            ServiceType = 7;
            // Publisher_UserGuid writes _accessid, so from here on AccessKeyId also returns the
            // publisher id, and that is the only form in which the id reaches XML.
            Publisher_UserGuid = share.PublisherId.ToString();
            Name = share.ShareName;
            Folder = share.Dir;
            AccessControl.CanRead = share.CanRead;
            AccessControl.CanWrite = share.CanWrite;
        }

        /// <summary>
        /// Same mapping as the other share constructor, taking the owner id and the path location
        /// from a received peer share.
        /// </summary>
        public TallanorStorageDescriptor(PeerShareReceived share)
        {
            ServiceType = 7;
            Publisher_UserGuid = share.OwnerUid.ToString();
            Name = share.ShareName;
            Folder = share.PathLocation;
            AccessControl.CanRead = share.CanRead;
            AccessControl.CanWrite = share.CanWrite;
        }

        /// <summary>
        /// This aliases AccessKeyId over the same field. It is XmlIgnore, so the value is written
        /// once, under AccessKeyId.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Publisher_UserGuid
        {
            get { return _accessid; }
            set { _accessid = value; }
        }

        /// <summary>
        /// Publisher_NvGuid and Publisher_ShareGuid both read and write _secretkey, the field
        /// behind SecretKey. Setting either one replaces the other and SecretKey, so only one of
        /// the three values can be held at a time.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Publisher_NvGuid
        {
            get { return _secretkey; }
            set { _secretkey = value; }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public string Publisher_ShareGuid
        {
            get { return _secretkey; }
            set { _secretkey = value; }
        }
        /// <summary>
        /// Copies every value through the public properties, so each passes its setter: Guid is
        /// reparsed from its string, and Expire is reparsed from the "u" text, losing sub-second
        /// precision. Anything other than a TallanorStorageDescriptor, null included, returns with
        /// nothing changed. IsDir, FileSize and AccessControl are not copied, while the Publisher_
        /// values come along because they share AccessKeyId and SecretKey.
        /// </summary>
        public override void CopyFields(object o)
        {
            TallanorStorageDescriptor peer = o as TallanorStorageDescriptor;

            if (peer == null)
                return;
            Name = peer.Name;
            // peer.Guid is always ToString output of a Guid, so this parse cannot fail.
            Guid = peer.Guid;
            Endpoint = peer.Endpoint;
            ServiceType = peer.ServiceType;
            Quota = peer.Quota;
            Expire = peer.Expire;
            NameAlias = peer.NameAlias;
            UserName = peer.UserName;
            AccessKeyId = peer.AccessKeyId;
            SecretKey = peer.SecretKey;
            Bucket = peer.Bucket;
            Folder = peer.Folder;
            AccessPoint = peer.AccessPoint;
            StorageRegion = peer.StorageRegion;
            VendorData = peer.VendorData;
            StorageName = peer.StorageName;
            StorageType = peer.StorageType;
            HostId = peer.HostId;
            ImpersonationMode = peer.ImpersonationMode;
            DataAtRestEncryption = peer.DataAtRestEncryption;
            LocalMode = peer.LocalMode;

            // An exception while copying Loc is discarded and leaves Loc as it was; every field
            // before it has already been copied.
            try
            {
                Loc = peer.Loc;
            }
            catch (Exception)
            {
            }
        }
    }


    /// <summary>
    /// Data contract with an empty namespace that carries four strings about a request's path, URI
    /// and query, serialized in member order 0 to 3. It only holds values; nothing here computes
    /// them.
    /// </summary>
    [DataContract(Namespace = "")]
    public class EchoResult
    {
        string wcfpath;

        [DataMember(Order = 0)]
        public string WcfPath
        {
            get { return wcfpath; }
            set { wcfpath = value; }
        }

        string uri;

        [DataMember(Order = 1)]
        public string AbsoluteUri
        {
            get { return uri; }
            set { uri = value; }
        }

        string uri_decode;

        [DataMember(Order = 2)]
        public string AbsoluteUriDecode
        {
            get { return uri_decode; }
            set { uri_decode = value; }
        }

        string qstring;

        [DataMember(Order = 3)]
        public string QueryString
        {
            get { return qstring; }
            set { qstring = value; }
        }
    }



    /// <summary>
    /// Mutable progress and statistics record for a quota full scan, sent as a data contract.
    /// Callers set the counters through the properties. The class itself only derives the last
    /// duration, keeps the suffix tally in AddSuffix and zeroes a subset of counters in reset.
    /// </summary>
    [DataContract(Namespace = "")]
    public class QuotaFullScanStatus
    {
        #region full scan filie
        bool _FullScanShallRun = true;

        [DataMember(Order = 0)]
        public bool FullScanShallRun
        {
            get { return _FullScanShallRun; }
            set { _FullScanShallRun = value; }
        }

        /// <summary>
        /// Start and finish both default to construction time, so before a scan records anything
        /// FullScan_LastDuration is about zero. Data-contract deserialization skips field
        /// initializers, so a deserialized instance takes these values from the message.
        /// </summary>
        DateTime _FullScan_LastStart = DateTime.Now;

        [DataMember(Order = 1)]
        public DateTime FullScan_LastStart
        {
            get { return _FullScan_LastStart; }
            set { _FullScan_LastStart = value; }
        }

        DateTime _FullScan_LastFinish = DateTime.Now;

        [DataMember(Order = 2)]
        public DateTime FullScan_LastFinish
        {
            get { return _FullScan_LastFinish; }
            set { _FullScan_LastFinish = value; }
        }


        /// <summary>
        /// Computed from the two timestamps and not a DataMember, so it is never serialized; a
        /// receiver recomputes it from the start and finish it was sent. A start of 10:00:00 and a
        /// finish of 10:05:30 give 00:05:30, and a finish earlier than the start gives a negative
        /// span.
        /// </summary>
        public TimeSpan FullScan_LastDuration
        {
            get
            {
                return FullScan_LastFinish.Subtract(FullScan_LastStart);
            }
        }

        int _FullScan_TotalDomains = 0;
        [DataMember(Order = 3)]
        public int FullScan_TotalDomains
        {
            get { return _FullScan_TotalDomains; }
            set { _FullScan_TotalDomains = value; }
        }

        int _FullScan_WorkOnUser = 0;
        
        int _FullScan_TotalNormalUser = 0;
        [DataMember(Order = 4)]
        public int FullScan_TotalNormalUser
        {
            get { return _FullScan_TotalNormalUser; }
            set { _FullScan_TotalNormalUser = value; }
        }

        /// <summary>
        /// Shares Order 4 with FullScan_TotalNormalUser. With equal Order, DataContractSerializer
        /// sorts members alphabetically, so FullScan_TotalNormalUser is written first.
        /// </summary>
        [DataMember(Order = 4)]
        public int FullScan_WorkOnUser
        {
            get { return _FullScan_WorkOnUser; }
            set { _FullScan_WorkOnUser = value; }
        }

        DateTime _FullScan_HeartBeat = DateTime.Now;

        [DataMember(Order = 5)]
        public DateTime FullScan_HeartBeat
        {
            get { return _FullScan_HeartBeat; }
            set { _FullScan_HeartBeat = value; }
        }

        bool _LiveThread = false;

        [DataMember(Order = 6)]
        public bool FullScan_LiveThread
        {
            get { return _LiveThread; }
            set { _LiveThread = value; }
        }

        /// <summary>
        /// Shares Order 6 with FullScan_LiveThread; under the alphabetical tie rule
        /// FullScan_LiveThread comes first.
        /// </summary>
        CurrentStage _stage;

        [DataMember(Order = 6)]
        public CurrentStage ScanStage
        {
            get { return _stage; }
            set { _stage = value; }
        }


        int _loopcount;
        [DataMember(Order = 7)]
        public int LoopCount
        {
            get { return _loopcount; }
            set { _loopcount = value; }
        }

        /// <summary>
        /// Only the initializer sets this, because the BornDate setter drops its value.
        /// Data-contract deserialization skips initializers and goes through that setter, so a
        /// deserialized instance holds default(DateTime).
        /// </summary>
        DateTime _borndate = DateTime.Now;

        [DataMember(Order = 8)]
        public DateTime BornDate
        {
            get { return _borndate; }
            set { ; }
        }

        #endregion full scan file


        int _FolderScan_TotalDomainHasActivities = 0;

        [DataMember(Order = 9)]
        public int FolderScan_TotalDomainHasActivities
        {
            get { return _FolderScan_TotalDomainHasActivities; }
            set { _FolderScan_TotalDomainHasActivities = value; }
        }

        int _FolderScan_WorkOnDomain = 0;

        [DataMember(Order = 10)]
        public int FolderScan_WorkOnDomain
        {
            get { return _FolderScan_WorkOnDomain; }
            set { _FolderScan_WorkOnDomain = value; }
        }

        long _FullScan_GrandTotalFile = 0;

        [DataMember(Order = 11)]
        public long FullScan_GrandTotalFile
        {
            get { return _FullScan_GrandTotalFile; }
            set { _FullScan_GrandTotalFile = value; }
        }
        long _FullScan_GrandTotalDir = 0;

        [DataMember(Order = 12)]
        public long FullScan_GrandTotalDir
        {
            get { return _FullScan_GrandTotalDir; }
            set { _FullScan_GrandTotalDir = value; }
        }
        long _FullScan_GrandTotalSize = 0;

        [DataMember(Order = 13)]
        public long FullScan_GrandTotalSize
        {
            get { return _FullScan_GrandTotalSize; }
            set { _FullScan_GrandTotalSize = value; }
        }


        /// <summary>
        /// The size-bucket counters from 100K through 500M are plain counts that reset zeroes.
        /// Nothing in this class decides which bucket a file falls in.
        /// </summary>
        int _FullScan_100K = 0;

        [DataMember(Order = 15)]
        public int FullScan_100K
        {
            get { return _FullScan_100K; }
            set { _FullScan_100K = value; }
        }
        int _FullScan_200K = 0;

        [DataMember(Order = 16)]
        public int FullScan_200K
        {
            get { return _FullScan_200K; }
            set { _FullScan_200K = value; }
        }
        int _FullScan_500K = 0;

        [DataMember(Order = 17)]
        public int FullScan_500K
        {
            get { return _FullScan_500K; }
            set { _FullScan_500K = value; }
        }

        int _FullScan_1M = 0;

        [DataMember(Order = 18)]
        public int FullScan_1M
        {
            get { return _FullScan_1M; }
            set { _FullScan_1M = value; }
        }

        int _FullScan_2M = 0;

        [DataMember(Order = 19)]
        public int FullScan_2M
        {
            get { return _FullScan_2M; }
            set { _FullScan_2M = value; }
        }

        int _FullScan_5M = 0;

        [DataMember(Order = 20)]
        public int FullScan_5M
        {
            get { return _FullScan_5M; }
            set { _FullScan_5M = value; }
        }

        int _FullScan_10M = 0;

        [DataMember(Order = 21)]
        public int FullScan_10M
        {
            get { return _FullScan_10M; }
            set { _FullScan_10M = value; }
        }

        int _FullScan_20M = 0;

        [DataMember(Order = 22)]
        public int FullScan_20M
        {
            get { return _FullScan_20M; }
            set { _FullScan_20M = value; }
        }

        int _FullScan_50M = 0;

        [DataMember(Order = 23)]
        public int FullScan_50M
        {
            get { return _FullScan_50M; }
            set { _FullScan_50M = value; }
        }

        int _FullScan_100M = 0;

        [DataMember(Order = 24)]
        public int FullScan_100M
        {
            get { return _FullScan_100M; }
            set { _FullScan_100M = value; }
        }

        int _FullScan_200M = 0;

        [DataMember(Order = 25)]
        public int FullScan_200M
        {
            get { return _FullScan_200M; }
            set { _FullScan_200M = value; }
        }

        int _FullScan_500M = 0;

        [DataMember(Order = 26)]
        public int FullScan_500M
        {
            get { return _FullScan_500M; }
            set { _FullScan_500M = value; }
        }

        long _FullScan_GrandTotalTallanorTestingSize = 0;
        [DataMember(Order = 27)]
        public long FullScan_GrandTotalTallanorTestingSize
        {
            get { return _FullScan_GrandTotalTallanorTestingSize; }
            set { _FullScan_GrandTotalTallanorTestingSize = value; }
        }

        long _FullScan_ScanSize = 0;
        [DataMember(Order = 28)]
        public long FullScan_ScanSize
        {
            get { return _FullScan_ScanSize; }
            set { _FullScan_ScanSize = value; }
        }

        long _FullScan_RecordCount = 0;
        [DataMember(Order = 29)]
        public long FullScan_RecordCount
        {
            get
            {
                return _FullScan_RecordCount;
            }
            set
            {
                _FullScan_RecordCount = value;
            }
        }

        long _FullScan_RecordExceptionCount = 0;
        [DataMember(Order = 30)]
        public long FullScan_RecordExceptionCount
        {
            get
            {
                return _FullScan_RecordExceptionCount;
            }
            set
            {
                _FullScan_RecordExceptionCount = value;
            }
        }

        long _FullScan_RecordPathTrimCount = 0;
        [DataMember(Order = 31)]
        public long FullScan_RecordPathTrimCount
        {
            get
            {
                return _FullScan_RecordPathTrimCount;
            }
            set
            {
                _FullScan_RecordPathTrimCount = value;
            }
        }

        long _FullScan_NonTallanorBasedFile = 0;
        [DataMember(Order = 32)]
        public long FullScan_NonTallanorBasedFile
        {
            get
            {
                return _FullScan_NonTallanorBasedFile;
            }
            set
            {
                _FullScan_NonTallanorBasedFile = value;
            }
        }

        /// <summary>
        /// Tally keyed by the exact suffix string under the default case-sensitive comparer, so
        /// "TXT" and "txt" are counted separately.
        /// </summary>
        Dictionary<string, int> _SuffixMap = new Dictionary<string, int>();

        /// <summary>
        /// Exposed as a new list of "suffix = count" strings built on every get, while the empty
        /// setter discards any list assigned to it, so only AddSuffix fills the map. After
        /// AddSuffix("log") twice and AddSuffix("") once, the list holds "log = 2" and "(no-suffix)
        /// = 1".
        /// </summary>
        [DataMember(Order = 33)]
        public List<string> SuffixMap
        {
            get
            {
                List<string> list = new List<string>();

                foreach (string s in _SuffixMap.Keys)
                {
                    list.Add(s + " = " + _SuffixMap[s]);
                }

                return list;
            }
            set
            {
            }
        }

        /// <summary>
        /// Deserialization skips field initializers, so the map is created here.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            _SuffixMap = new Dictionary<string, int>();
        }

        bool _FullScan_ScanFileEtag = false;
        /// <summary>
        /// Shares Order 33 with SuffixMap; under the alphabetical tie rule FullScan_ScanFileEtag is
        /// written first.
        /// </summary>
        [DataMember(Order = 33)]
        public bool FullScan_ScanFileEtag
        {
            get
            {
                return _FullScan_ScanFileEtag;
            }
            set
            {
                _FullScan_ScanFileEtag = value;
            }
        }

        string _errmsg = "";


        [DataMember(Order = 34)]
        public string FullScan_ErrMsg
        {
            get
            {
                return _errmsg;
            }
            set
            {
                _errmsg = value;
            }
        }
        long _ActiveGrandTotalSize = 0;

        [DataMember(Order = 35)]
        public long FullScan_ActiveGrandTotalSize
        {
            get { return _ActiveGrandTotalSize; }
            set { _ActiveGrandTotalSize = value; }
        }

        long _InActiveGrandTotalSize = 0;

        [DataMember(Order = 36)]
        public long FullScan_InActiveGrandTotalSize
        {
            get { return _InActiveGrandTotalSize; }
            set { _InActiveGrandTotalSize = value; }
        }

        long _UnknownGrandTotalSize = 0;

        [DataMember(Order = 37)]
        public long FullScan_UnknownGrandTotalSize
        {
            get { return _UnknownGrandTotalSize; }
            set { _UnknownGrandTotalSize = value; }
        }
        long _FullScan_GrandTotalTallanorTestingSize_Active = 0;
        [DataMember(Order = 38)]
        public long FullScan_GrandTotalTallanorTestingSizeActive
        {
            get { return _FullScan_GrandTotalTallanorTestingSize_Active; }
            set { _FullScan_GrandTotalTallanorTestingSize_Active = value; }
        }

        long _FullScan_GrandTotalTallanorTestingSize_InActive = 0;
        /// <summary>
        /// Shares Order 27 with FullScan_GrandTotalTallanorTestingSize; the shorter name sorts
        /// first alphabetically, so that total precedes this one.
        /// </summary>
        [DataMember(Order = 27)]
        public long FullScan_GrandTotalTallanorTestingSizeInActive
        {
            get { return _FullScan_GrandTotalTallanorTestingSize_InActive; }
            set { _FullScan_GrandTotalTallanorTestingSize_InActive = value; }
        }

        /// <summary>
        /// Zeroes only the size buckets, the scan size, the overall testing-size total and the
        /// record, exception, path-trim and non-based-file counters. The file, directory and size
        /// grand totals, the active, inactive and unknown totals, the testing-size splits, the
        /// suffix map, timestamps, counts, stage and error message all keep their values.
        /// </summary>
        public void reset()
        {
            _FullScan_100K = 0;
            _FullScan_200K = 0;
            _FullScan_500K = 0;
            _FullScan_1M = 0;
            _FullScan_2M = 0;
            _FullScan_5M = 0;
            _FullScan_10M = 0;
            _FullScan_20M = 0;
            _FullScan_50M = 0;
            _FullScan_100M = 0;
            _FullScan_200M = 0;
            _FullScan_500M = 0;
            _FullScan_GrandTotalTallanorTestingSize = 0L;
            _FullScan_ScanSize = 0L;
            _FullScan_RecordCount = 0L;
            _FullScan_RecordExceptionCount = 0L;
            _FullScan_RecordPathTrimCount = 0L;
            _FullScan_NonTallanorBasedFile = 0L;
        }

        /// <summary>
        /// Counts one occurrence of a suffix: a first sighting stores 1 and each later one adds 1.
        /// </summary>
        public void AddSuffix(string s)
        {
            // Null and empty are folded into the single key "(no-suffix)". Files without a suffix
            // are still counted, and the map never receives a null key, which Dictionary rejects.
            if (string.IsNullOrEmpty(s))
            {
                s = "(no-suffix)";
            }

            if (_SuffixMap.ContainsKey(s))
            {
                _SuffixMap[s] = _SuffixMap[s] + 1;
            }
            else
            {
                _SuffixMap[s] = 1;
            }
        }

    }

    /// <summary>
    /// Result subclass for a partner login that carries a token, an endpoint and a lifetime in
    /// hours, which defaults to 4 until set.
    /// </summary>
    [DataContract(Namespace = "")]
    public class PartnerLoginResult : Result
    {
        string cookieOrTicket = "";
        string nsserver = "";
        int _hours = 4;

        [DataMember(Order = 3)]
        public string Token
        {
            get
            {
                return cookieOrTicket;
            }
            set
            {
                cookieOrTicket = value;
            }
        }
        [DataMember(Order = 4)]
        public string NSEndPoint
        {
            get
            {
                return nsserver;
            }
            set
            {
                nsserver = value;
            }
        }

        [DataMember(Order = 5)]
        public int Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                _hours = value;
            }
        }
    }

    /// <summary>
    /// Result whose FromJson turns a returned ticket into a relative page link stored in Reason.
    /// </summary>
    public class WebRawTicketResult : Result
    {
        
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            string KeyMain = "GetRawWebAppTicketResult";

            // The reply may arrive wrapped under GetRawWebAppTicketResult, in which case the inner
            // object is used. The as cast yields null when that value is not a dictionary.
            if (JsonObj.ContainsKey(KeyMain))
                JsonObj = JsonObj[KeyMain] as Dictionary<string, object>;
                
            base.FromJson(JsonObj);

            // Runs after base.FromJson so that Success and Context already hold parsed values. On
            // failure or a null Context, Reason keeps whatever the base parse put there.
            if (Success == true && Context != null)
            {
                // Context is appended as is, without URL encoding; a Context of "abc123" gives
                // /portal/RawWebAppPage.aspx?t=abc123.
                Reason = "/portal/RawWebAppPage.aspx?t=" + Context;
            }
        }
    }

    /// <summary>
    /// Login reply that is both an XML root named WebLoginResult and a data contract, adding
    /// session, endpoint, lifetime and capability fields to Result. Hours defaults to 4 and
    /// BrandingProductName to a fixed name until a reply overrides them.
    /// </summary>
    [DataContract(Namespace = "")]
    [XmlRoot("WebLoginResult")]
    public class LoginResult : Result
    {
        string cookieOrTicket = "";
        string nsserver = "";
        string localserver = "";
        string relayserver = "";
        string portalserver = "";

        int _hours = 4;

        [DataMember(Order = 3)]
        public string Cookie
        {
            get
            {
                return cookieOrTicket;
            }
            set
            {
                cookieOrTicket = value;
            }
        }
        [DataMember(Order = 4)]
        public string NSEndPoint
        {
            get
            {
                return nsserver;
            }
            set
            {
                nsserver = value;
            }
        }

        [DataMember(Order = 5)]
        public string LSEndPoint
        {
            get
            {
                return localserver;
            }
            set
            {
                localserver = value;
            }
        }

        [DataMember(Order = 6)]
        public string RelayServer
        {
            get
            {
                return relayserver;
            }
            set
            {
                relayserver = value;
            }

        }

        [DataMember(Order = 7)]
        public int Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                _hours = value;
            }
        }

        SingleUser user;

        [DataMember(Order = 8)]
        public SingleUser User
        {
            get
            {

                return user;
            }
            set
            {
                user = value;
            }
        }

        [DataMember(Order = 9)]
        public string PortalServer
        {
            get
            {
                return portalserver;
            }
            set
            {
                portalserver = value;
            }
        }


        string _BrandingProductName = "Tallanor Cloud";

        [DataMember(Order = 10)]
        public string BrandingProductName
        {
            get
            {
                return _BrandingProductName;
            }
            set
            {
                _BrandingProductName = value;
            }
        }

        bool _KeepCmdChannel = false;
        /// <summary>
        /// Shares Order 10 with BrandingProductName, which sorts first under the alphabetical tie
        /// rule.
        /// </summary>
        [DataMember(Order = 10)]
        public bool KeepCmdChannel
        {
            get
            {
                return _KeepCmdChannel;
            }
            set
            {
                _KeepCmdChannel = value;
            }
        }

        bool _SupportSetLastModified = false;

        [DataMember(Order = 11)]
        public bool SupportSetLastModified
        {
            get
            {
                return _SupportSetLastModified;
            }
            set
            {
                _SupportSetLastModified = value;
            }
        }

        string _WCVersion = "";

        [DataMember(Order = 12)]
        public string WCVersion
        {
            get
            {
                return _WCVersion;
            }
            set
            {
                _WCVersion = value;
            }
        }

        bool _forceversioned = false;
        /// <summary>
        /// Shares Order 9 with PortalServer; the alphabetical tie rule writes ForceVersioned first.
        /// </summary>
        [DataMember(Order = 9)]
        public bool ForceVersioned
        {
            get
            {
                return _forceversioned;
            }
            set
            {
                _forceversioned = value;
            }
        }

        /// <summary>
        /// Unwraps a JsonLoginResult wrapper if present, lets the base class read the common
        /// fields, then reads each of its own keys from the dictionary Unwrap returns. Each key is
        /// optional and handled on its own. A missing key, or one whose value fails its cast,
        /// leaves that property unchanged, so a partly malformed reply still fills the rest.
        /// </summary>
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            string KeyMain = "JsonLoginResult";

            if (JsonObj.ContainsKey(KeyMain))
                JsonObj = JsonObj[KeyMain] as Dictionary<string, object>;

            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            string key = "Cookie";

            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // A JSON null casts to a null string without throwing, so it clears Cookie; a
                    // non-string value throws InvalidCastException, which is ignored.
                    Cookie = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "NSEndPoint";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    NSEndPoint = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "LSEndPoint";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    LSEndPoint = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "RelayServer";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    RelayServer = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "Hours";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // Unboxing needs exactly a boxed int, so a value boxed as long or double, such
                    // as 8L, throws and is ignored. Hours then stays at 4 on a fresh object.
                    Hours = (int)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "User";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // User is assigned only after SingleUser.FromJson returns, so a failing nested
                    // parse or a non-dictionary value keeps the previous User rather than a
                    // half-filled one.
                    SingleUser su = new SingleUser();
                    su.FromJson((Dictionary<string, object>)JsonObj[key]);
                    User = su;
                }
                catch (Exception) { }
            }

            key = "PortalServer";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    PortalServer = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "BrandingProductName";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    BrandingProductName = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "KeepCmdChannel";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // A JSON null unboxed to bool throws NullReferenceException, which is
                    // swallowed, so KeepCmdChannel stays false; the same holds for the other bool
                    // keys.
                    KeepCmdChannel = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "SupportSetLastModified";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    SupportSetLastModified = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "WCVersion";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    WCVersion = (string)JsonObj[key];
                }
                catch (Exception) { }
            }

            key = "ForceVersioned";
            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    ForceVersioned = (bool)JsonObj[key];
                }
                catch (Exception) { }
            }
        }
    }

    /// <summary>
    /// Result carrying a GUID and an elapsed-seconds figure. FromJson reads only the GUID, so
    /// LapseSeconds stays 0 unless it is set some other way.
    /// </summary>
    [DataContract(Namespace = "")]
    public class GuidResult : Result
    {
        Guid _guid = Guid.Empty;

        [DataMember(Order = 3)]
        public Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        double _lapseSeconds = 0;
        [DataMember(Order = 4)]
        public double LapseSeconds
        {
            get { return _lapseSeconds; }
            set { _lapseSeconds = value; }
        }

        /// <summary>
        /// The Guid key is read where the base fields are, inside a single wrapper key if any.
        /// </summary>
        public override void FromJson(Dictionary<string, object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);

            string key = "Guid";

            if (JsonObj.ContainsKey(key))
            {
                try
                {
                    // new Guid accepts the standard textual forms such as the hyphenated 32-digit
                    // one. A null, non-string or malformed value throws and is ignored, leaving
                    // Guid at its previous value, which is Guid.Empty on a new object.
                    Guid = new Guid((string)JsonObj[key]);
                }
                catch (Exception) { }
            }
        }
    }
}
