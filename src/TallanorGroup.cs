using System.Runtime.Serialization;

namespace user
{
    /// <summary>
    /// Group object that TallanorGroupResult carries; it holds no fields of its own.
    /// </summary>
    [DataContract(Namespace = "")]
    public class TallanorGroup
    {
    }
}
