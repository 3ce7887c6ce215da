/*
 * Reports, as a Result, whether a storage plugin supports moving files and setting timestamps.
 */
using System.Runtime.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class StoragePluginInfo:Result
    {
        bool _filemove = false;
        bool _settimestamp = false;

        [DataMember(Order = 1)]
        public bool FileMove
        {
            get { return _filemove; }
            set { _filemove = value; }
        }

        /// <summary>
        /// Both members use Order 1, so they are written alphabetically: FileMove, then
        /// SetTimeStamp.
        /// </summary>
        [DataMember(Order = 1)]
        public bool SetTimeStamp
        {
            get { return _settimestamp; }
            set { _settimestamp = value; }
        }

    }
}
