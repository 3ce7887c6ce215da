namespace user
{
    /// <summary>
    /// Base of the objects that are sent as XML. Derived classes copy their own fields in
    /// CopyFields; the base has none to copy.
    /// </summary>
    public class XMLBaseObject
    {
        public virtual void CopyFields(object o)
        {
        }
    }
}
