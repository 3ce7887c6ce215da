/*
 * Pairs a command request with its response. The request carries a command, a parameter and a
 * command id. It also has a wait handle and a slot where a response can be placed and signalled
 * outside serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Threading;

namespace user
{
    [DataContract(Namespace="")]
    public class NodeResponseResult : Result
    {
        /// <summary>
        /// Not a data member, so it records when this side built the object and never travels.
        /// </summary>
        public DateTime m_CreateTime = DateTime.Now;

        private string _CmdResult;
        [DataMember(Order = 0)]
        public string CmdResult
        {
            get { return _CmdResult; }
            set { _CmdResult = value; }
        }

        private string _CmdId;
        [DataMember(Order = 1)]
        public string CmdId
        {
            get { return _CmdId; }
            set { _CmdId = value; }
        }

        private string _SyncStatus;
        [DataMember(Order = 2)]
        public string SyncStatus
        {
            get { return _SyncStatus; }
            set { _SyncStatus = value; }
        }


    }


    [DataContract(Namespace="")]
    public class NodeRequestResult : Result
    {
        private string _cmd;
        [DataMember(Order = 0)]
        public string Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        private string _Para;
        [DataMember(Order = 1)]
        public string Para
        {
            get { return _Para; }
            set { _Para = value; }
        }

        private string _CmdId;
        [DataMember(Order = 2)]
        public string CmdId
        {
            get { return _CmdId; }
            set { _CmdId = value; }
        }

        /// <summary>
        /// Starts unsignalled. Because it resets manually, one Set releases every current waiter,
        /// and later waits return at once until Reset is called. Each request allocates its own
        /// handle.
        /// </summary>
        public EventWaitHandle RespEvent = new
                  EventWaitHandle(false,
                          EventResetMode.ManualReset);

        /// <summary>
        /// Neither this nor RespEvent is a data member, so both stay local to the process that
        /// built the request.
        /// </summary>
        public NodeResponseResult Response = null;


    }
}
