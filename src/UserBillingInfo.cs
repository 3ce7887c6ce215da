/*
 * Holds five billing values as public strings, each null until a caller assigns it.
 */
namespace user
{
    public class UserBillingInfo
    {
        public string STATUS = null;
        public string NEXTPAYMENT = null;
        public string AMT = null;
        public string PAYPERIOD = null;
        public string PROFILENAME = null;
    }
}
