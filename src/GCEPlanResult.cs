/*
 * Carries plan prices and minimum user counts, with built-in defaults that a serialized payload
 * can override.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    [DataContract(Namespace = "")]
    public class GCEPlanResult : Result
    {
        /// <summary>
        /// The public fields hold the defaults but are not data members. Only the properties are
        /// serialized. All five share Order 0, so they go out alphabetically: MinEntUserCount,
        /// MinSPUserCount, SPPrice, SupportPrice, UserPrice.
        /// </summary>
        public double _userprice = 59.99;

        [DataMember(Order = 0)]
        public double UserPrice
        {
            get
            { return _userprice;}
            set
            { _userprice = value; }
        }

        public double _supportprice = 19.99;

        [DataMember(Order = 0)]
        public double SupportPrice
        {
            get { return _supportprice; }
            set { _supportprice = value; }
        }

        public double _spprice = 2.99;

        [DataMember(Order = 0)]
        public double SPPrice
        {
            get { return _spprice; }
            set { _spprice = value; }
        }

        public int _minusercount = 10;

        [DataMember(Order = 0)]
        public int MinEntUserCount
        {
            get { return _minusercount; }
            set { _minusercount = value; }
        }

        public int _minspusercount = 100;

        [DataMember(Order = 0)]
        public int MinSPUserCount
        {
            get { return _minspusercount; }
            set { _minspusercount = value; }
        }

    }

}
