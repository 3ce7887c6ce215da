/*
 * Describes one registered device as a data contract of string fields: the owning domain and user,
 * the device type, host and version details, an instance id, status and last login time. Each
 * property is a plain get/set over a field that starts null. Serialization order follows the Order
 * values, which skip 7 and 10; gaps do not change the output beyond relative order.
 */
using System.Runtime.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class GladDBDeviceNode
    {
        string m_DomainId;
        string m_UserId;
        string m_UserEmail;
        string m_DeviceType;
        string m_HostName;
        string m_OsVer;
        string m_ClientVer;
        string m_InstanceId;
        string m_Status;
        string m_LastLogin;

        [DataMember(Order = 0)]
        public string DomainId
        {
            get { return m_DomainId; }
            set { m_DomainId = value; }
        }
        [DataMember(Order = 1)]
        public string UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }
        [DataMember(Order = 2)]
        public string UserEmail
        {
            get { return m_UserEmail; }
            set { m_UserEmail = value; }
        }
        [DataMember(Order = 3)]
        public string DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }
        [DataMember(Order = 4)]
        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; }
        }
        [DataMember(Order = 5)]
        public string OsVer
        {
            get { return m_OsVer; }
            set { m_OsVer = value; }
        }
        [DataMember(Order = 6)]
        public string ClientVer
        {
            get { return m_ClientVer; }
            set { m_ClientVer = value; }
        }
        /// <summary>
        /// No member uses Order 7, so InstanceId comes directly after ClientVer in serialized
        /// output.
        /// </summary>
        [DataMember(Order = 8)]
        public string InstanceId
        {
            get { return m_InstanceId; }
            set { m_InstanceId = value; }
        }

        [DataMember(Order = 9)]
        public string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        [DataMember(Order = 11)]
        public string LastLogin
        {
            get { return m_LastLogin; }
            set { m_LastLogin = value; }
        }
    }
}
