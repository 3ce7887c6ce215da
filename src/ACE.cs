namespace user
{
    /// <summary>
    /// Read and write access of a storage descriptor or a file node.
    /// </summary>
    public class ACE
    {
        bool _canread = false;
        bool _canwrite = false;

        public bool CanRead
        {
            get { return _canread; }
            set { _canread = value; }
        }

        public bool CanWrite
        {
            get { return _canwrite; }
            set { _canwrite = value; }
        }
    }
}
