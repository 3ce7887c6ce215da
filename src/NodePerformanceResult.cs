/*
 * Holds request and queue counters for a node. The base result reads its own fields from XML
 * first, and then three of these counters are read.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace user
{
    [DataContract(Namespace = "")]
    public class NodePerformanceResult : Result
    {
        private long _RequestCount = 0;
        [DataMember(Order = 0)]
        public long RequestCount
        {
            get { return _RequestCount; }
            set { _RequestCount = value; }
        }

        private long _TotalRequestCount = 0;
        [DataMember(Order = 1)]
        public long TotalRequestCount
        {
            get { return _TotalRequestCount; }
            set { _TotalRequestCount = value; }
        }

        private long _FireChangesQueueLength = 0;
        [DataMember(Order = 2)]
        public long FireChangesQueueLength
        {
            get { return _FireChangesQueueLength; }
            set { _FireChangesQueueLength = value; }
        }

        private long _PendingCompleteNodeRequests = 0;
        [DataMember(Order = 3)]
        public long PendingCompleteNodeRequests
        {
            get { return _PendingCompleteNodeRequests; }
            set { _PendingCompleteNodeRequests = value; }
        }

        private long _PendingNodeRequests = 0;
        [DataMember(Order = 3)]
        public long PendingNodeRequests
        {
            get { return _PendingNodeRequests; }
            set { _PendingNodeRequests = value; }
        }

        private long _PollStatusQueueLength = 0;
        [DataMember(Order = 4)]
        public long PollStatusQueueLength
        {
            get { return _PollStatusQueueLength; }
            set { _PollStatusQueueLength = value; }
        }

        private long _RegisteredClientCount = 0;
        [DataMember(Order = 5)]
        public long RegisteredClientCount
        {
            get { return _RegisteredClientCount; }
            set { _RegisteredClientCount = value; }
        }

        private long _RequestTime = 0;
        [DataMember(Order = 6)]
        public long RequestTime
        {
            get { return _RequestTime; }
            set { _RequestTime = value; }
        }

        /// <summary>
        /// Each XPath starting with // searches the whole document that holds the node, not just
        /// its subtree, and the first match wins. For example,
        /// &lt;RequestCount&gt;42&lt;/RequestCount&gt; sets RequestCount to 42, while the text
        /// "abc" makes Int64.Parse throw. The catch then leaves the counter unchanged.
        /// FireChangesQueueLength, both pending counts, PollStatusQueueLength and
        /// RegisteredClientCount are never read here.
        /// </summary>
        public override void FromXML(XmlNode node)
        {
            base.FromXML(node);

            String xpath = String.Empty;
            xpath = "//RequestCount";

            if (node.SelectNodes(xpath).Count > 0)
            {
                try
                {
                    RequestCount = Int64.Parse(node.SelectNodes(xpath).Item(0).InnerText);
                }
                catch (Exception ) { }
            }

            xpath = "//TotalRequestCount";

            if (node.SelectNodes(xpath).Count > 0)
            {
                try
                {
                    TotalRequestCount = Int64.Parse(node.SelectNodes(xpath).Item(0).InnerText);
                }
                catch (Exception ) { }
            }

            xpath = "//RequestTime";

            if (node.SelectNodes(xpath).Count > 0)
            {
                try
                {
                    RequestTime = Int64.Parse(node.SelectNodes(xpath).Item(0).InnerText);
                }
                catch (Exception ) { }
            }
        }
    }

}
