/*
 * Defines a data contract for one reseller sale record and a result type that carries a list of
 * them. Each ResellerSale property wraps a private field with a default value. DataMember Order
 * fixes the element sequence from 1 to 15 when DataContractSerializer writes a sale.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace user
{
    /// <summary>
    /// Reseller Sale List Result
    /// </summary>
    [DataContract(Namespace = "")]
    public class ResellerSaleListResult : Result
    {
        /// <summary>
        /// SellToUsers has no initializer, so it is null unless set or supplied by the payload; the
        /// inherited Result members are serialized before it, and Order 4 only ranks it within this
        /// class.
        /// </summary>
        [DataMember(Order = 4)]
        public List<ResellerSale> SellToUsers;
    }

    [DataContract(Namespace = "")]
    public class ResellerSale
    {
        /// <summary>
        /// Guid fields start as Guid.Empty and string fields as empty rather than null, but only
        /// for objects made with new; DataContractSerializer skips field initializers, so a
        /// deserialized sale missing a member holds the type default, which is null for strings.
        /// </summary>
        private Guid _SaleId = Guid.Empty;

        /// <summary>
        /// uid
        /// </summary>
        [DataMember(Order = 1)]
        public Guid SaleId
        {
            get { return _SaleId; }
            set { _SaleId = value; }
        }

        private Guid _SellById = Guid.Empty;

        [DataMember(Order = 2)]
        public Guid SellById
        {
            get { return _SellById; }
            set { _SellById = value; }
        }

        private string _ContractName = "";

        [DataMember(Order = 3)]
        public string ContractName
        {
            get { return _ContractName; }
            set { _ContractName = value; }
        }

        /// <summary>
        /// UserPlan and StoragePlan start at 0, so an unset plan cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private int _UserPlan = 0;

        [DataMember(Order = 4)]
        public int UserPlan
        {
            get { return _UserPlan; }
            set { _UserPlan = value; }
        }

        private int _StoragePlan = 0;
        [DataMember(Order = 5)]
        public int StoragePlan
        {
            get { return _StoragePlan; }
            set { _StoragePlan = value; }
        }

        private string _ProductType = "";

        [DataMember(Order = 6)]
        public string ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }

        private string _RecurringPeriod = "";

        [DataMember(Order = 7)]
        public string RecurringPeriod
        {
            get { return _RecurringPeriod; }
            set { _RecurringPeriod = value; }
        }

        /// <summary>
        /// The three DateTime fields take the local clock at construction, so an unset NextPayDay,
        /// CreateDate or ExipreTime reads as the object's creation time, not DateTime.MinValue.
        /// </summary>
        private DateTime _NextPayDay = DateTime.Now;
        [DataMember(Order = 8)]
        public DateTime NextPayDay
        {
            get { return _NextPayDay; }
            set { _NextPayDay = value; }
        }


        private bool _IsActive = false;

        [DataMember(Order = 9)]
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private DateTime _CreateDate = DateTime.Now;

        [DataMember(Order = 10)]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        private string _memo = "";

        [DataMember(Order = 11)]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        private string _SellToEmail = "";

        [DataMember(Order = 12)]
        public string SellToEmail
        {
            get { return _SellToEmail; }
            set { _SellToEmail = value; }
        }

        private string _SellToFirstName = "";

        [DataMember(Order = 13)]
        public string SellToFirstName
        {
            get { return _SellToFirstName; }
            set { _SellToFirstName = value; }
        }

        private string _SellToLastName = "";

        [DataMember(Order = 14)]
        public string SellToLastName
        {
            get { return _SellToLastName; }
            set { _SellToLastName = value; }
        }

        private DateTime _ExpireTime = DateTime.Now;

        /// <summary>
        /// The serialized member name comes from the property, ExipreTime, not from the _ExpireTime
        /// field, so renaming the property changes the element name on the wire.
        /// </summary>
        [DataMember(Order = 15)]
        public DateTime ExipreTime
        {
            get { return _ExpireTime; }
            set { _ExpireTime = value; }
        }
    }
}
