/*
 * Holds four strings that describe a zone: namespace endpoint, zone name, portal and DNS. Each
 * property reads and writes a public m_ field, so the field and the property always hold the same
 * value, and all four start null.
 */
namespace user
{
    public class TallanorCloudZone
    {
        public string m_NameSpace = null;
        /// <summary>
        /// NameSpaceEndPoint is backed by m_NameSpace; the two names differ, so search for both
        /// when tracing where the value is used.
        /// </summary>
        public string NameSpaceEndPoint
        {
            get
            {
                return m_NameSpace;
            }
            set
            {
                m_NameSpace = value;
            }
        }

        public string m_ZoneName = null;
        public string ZoneName
        {
            get
            {
                return m_ZoneName;
            }
            set
            {
                m_ZoneName = value;
            }
        }

        public string m_Portal = null;
        public string Portal
        {
            get
            {
                return m_Portal;
            }
            set
            {
                m_Portal = value;
            }
        }

        public string m_Dns = null;
        public string Dns
        {
            get
            {
                return m_Dns;
            }
            set
            {
                m_Dns = value;
            }
        }
    }
}
