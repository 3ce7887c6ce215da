/*
 * Describes one file or folder as a data contract that extends Result: whether it exists, its
 * size, entity tag, last-modified text and folder flag. Each value is a plain field behind a
 * get/set property with no checks.
 */
using System.Runtime.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class BasicFileInfo : Result
    {
        bool _exist;
        long _size;
        string _etag;
        string _lastmodified;
        bool _IsFolder = false;

        /// <summary>
        /// Orders here run 3 to 7, and DataContractSerializer writes members in ascending order.
        /// </summary>
        [DataMember(Order = 3)]
        public bool FileExist
        {
            get { return _exist; }
            set { _exist = value; }
        }

        [DataMember(Order = 4)]
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        [DataMember(Order = 5)]
        public string ETag
        {
            get { return _etag; }
            set { _etag = value; }
        }

        [DataMember(Order = 6)]
        public string LastModified
        {
            get { return _lastmodified; }
            set { _lastmodified = value; }
        }

        [DataMember(Order = 7)]
        public bool IsFolder
        {
            get { return _IsFolder;}
            set { _IsFolder = value; }
        }
    }
}
