using Dorronix.Src.Dispatch;
using Dorronix.Src.Log;
using Newtonsoft.Json.Linq;
using System;

namespace Dorronix.Src.NetworkPool
{
    /// <summary>
    /// Takes tasks from the host: each "get_task" request is answered with the next task (a JSON
    /// object with task_id, cmd and the command's parameters) or with an object without cmd when
    /// the host has no more work.
    /// </summary>
    class KTaskPool
    {
        protected KPipeDispatcher m_dispatcher;

        public KTaskPool(KPipeDispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
        }

        public bool TryGetTask(out int nTaskId, out JObject task)
        {
            nTaskId = 0;
            task = null;
            string strReply = m_dispatcher.Request(0, "get_task");
            if (string.IsNullOrWhiteSpace(strReply))
                return false;
            try
            {
                task = JObject.Parse(strReply);
            }
            catch (Exception ex)
            {
                KLog.WriteLog("get_task reply is no JSON: " + ex.Message);
                return false;
            }
            if (task.Value<string>("cmd") == null)
                return false;
            nTaskId = task.Value<int?>("task_id") ?? 0;
            return true;
        }
    }
}
