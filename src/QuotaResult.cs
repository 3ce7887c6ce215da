/*
 * Reports personal and domain quota and usage. It also carries file and directory totals, change
 * versions and identity fields. The class is marked for both XmlSerializer and
 * DataContractSerializer, which give different member orders.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    /// <summary>
    /// XmlRoot names the root element for XmlSerializer. That serializer ignores DataMember Order
    /// and follows declaration order, which puts SelfUsed after DomainId in the XML.
    /// </summary>
    [XmlRoot("QuotaResult")]
    [DataContract(Namespace = "")]
    public class QuotaResult : Result
    {
        private long _Quota = 0;
        [DataMember(Order = 3)]public long Quota
        {
            get { return _Quota; }
            set { _Quota = value; }
        }

        private long _Used = 0;
        [DataMember(Order = 4)]public long Used
        {
            get { return _Used; }
            set { _Used = value; }
        }

        private long _TotalFile = 0;
        [DataMember(Order = 5)]public long TotalFile
        {
            get { return _TotalFile; }
            set { _TotalFile = value; }
        }

        private long _TotalDir = 0;
        [DataMember(Order = 6)]public long TotalDir
        {
            get { return _TotalDir; }
            set { _TotalDir = value; }
        }

        private long _DomainQuota = 0;
        [DataMember(Order = 7)]public long DomainQuota
        {
            get { return _DomainQuota; }
            set { _DomainQuota = value; }
        }

        private long _DomainUsed = 0;
        [DataMember(Order = 8)]public long DomainUsed
        {
            get { return _DomainUsed; }
            set { _DomainUsed = value; }
        }

        private Guid _DomainId = Guid.Empty;
        [DataMember(Order = 10)]public Guid DomainId
        {
            get { return _DomainId; }
            set { _DomainId = value; }
        }

        /// <summary>
        /// Shares Order 4 with Used, and the alphabetical tie-break puts SelfUsed before Used. The
        /// data contract order therefore runs Quota, SelfUsed, Used, TotalFile, TotalDir,
        /// DomainQuota, DomainUsed, IsRootAdmin, DomainId, and then the change versions and
        /// identity fields.
        /// </summary>
        private long _SelfUsed = 0;
        [DataMember(Order = 4)]public long SelfUsed
        {
            get { return _SelfUsed; }
            set { _SelfUsed = value; }
        }

        /// <summary>
        /// Order 9 puts this flag before DomainId (Order 10), even though it is declared later.
        /// </summary>
        private bool _isRootAdmin = false;
        [DataMember(Order = 9)]
        public bool IsRootAdmin
        {
            get { return _isRootAdmin; }
            set { _isRootAdmin = value; }
        }

        /// <summary>
        /// A separate change counter for domain data and one for the user's own data, so each can
        /// be compared on its own.
        /// </summary>
        private long _domainver = 0;
        [DataMember(Order = 11)]public long DomainChangeVer
        {
            get { return _domainver; }
            set { _domainver = value; }
        }

        private long _selfver = 0;
        [DataMember(Order = 12)]public long SelfChangeVer
        {
            get { return _selfver; }
            set { _selfver = value; }
        }

        private string _selffullname = "";
        [DataMember(Order = 13)]public string Fullname
        {
            get { return _selffullname; }
            set { _selffullname = value; }
        }

        private string _selfemail = "";
        [DataMember(Order = 14)]public string Email
        {
            get { return _selfemail; }
            set { _selfemail = value; }
        }

        private bool _isDeletd = false;
        [DataMember(Order = 15)]public bool IsDeletd
        {
            get { return _isDeletd; }
            set { _isDeletd = value; }
        }
    }

}
