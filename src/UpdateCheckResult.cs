/*
 * Carries the outcome of an update check as a Result: a published version string, a status text
 * that starts as "noupdate", and a list of NamedValue tasks that starts empty. FromJson lets
 * Result read its keys first, then reads the three keys from the unwrapped dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace user
{
    [DataContract(Namespace = "")]
    public class UpdateCheckResult : Result
    {
        string m_PublishedVersion = "";
        string m_UpdateStatus = "noupdate";
        List<NamedValue> m_TaskList = new List<NamedValue>();

        [DataMember(Order = 1)]
        public string PublishedVersion
        {
            get { return m_PublishedVersion; }
            set { m_PublishedVersion = value; }
        }


        [DataMember(Order = 2)]
        public string UpdateStatus
        {
            get { return m_UpdateStatus; }
            set { m_UpdateStatus = value; }
        }

        [DataMember(Order = 2)]
        public List<NamedValue> TaskList
        {
            get { return m_TaskList; }
            set { m_TaskList = value; }
        }

        #region Parse

        /// <summary>
        /// Unlike the other FromJson methods, this one uses 'as' instead of a cast, so nothing
        /// throws. A key that is present with a value of the wrong type sets its property to null
        /// instead of keeping the default.
        /// </summary>
        public override void FromJson(Dictionary<String, Object> JsonObj)
        {
            base.FromJson(JsonObj);
            JsonObj = Unwrap(JsonObj);
            string jsonKey = String.Empty;

            jsonKey = "PublishedVersion";
            if (JsonObj.ContainsKey(jsonKey))
            {
                this.PublishedVersion = JsonObj[jsonKey] as string;
            }

            jsonKey = "TaskList";
            if (JsonObj.ContainsKey(jsonKey))
            {
                // Any value that is not already a List<NamedValue> makes 'as' return null, so
                // TaskList then loses its empty-list default.
                this.TaskList = JsonObj[jsonKey] as List<NamedValue>;
            }

            jsonKey = "UpdateStatus";
            if (JsonObj.ContainsKey(jsonKey))
            {
                this.UpdateStatus = JsonObj[jsonKey] as string;
            }

        }

        #endregion


    }
}
