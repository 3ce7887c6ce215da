/*
 * Returns the GUID of a registered domain as DomainGuid. It is Guid.Empty until it is set or
 * deserialized.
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
    [DataContract(Namespace = "")]
    public class RegisterAdminResult : Result
    {
        private Guid _domainid = Guid.Empty;

        [DataMember(Order = 3)]public Guid DomainGuid
        {
            get { return _domainid; }
            set { _domainid = value; }
        }

    }
}
