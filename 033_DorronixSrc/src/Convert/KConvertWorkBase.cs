using System;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Dispatch;
using Dorronix.Src.Log;

namespace Dorronix.Src.Convert
{
    /// <summary>
    /// Runs one conversion and always sends exactly one result message, with result 1 or 0, even
    /// when ProcessImpl throws.
    /// </summary>
    abstract class KConvertWorkBase : IConvertWork
    {
        protected IDispatcher m_dispatcher = null;
        protected bool m_bAbort = false;
        protected int m_nTaskId = 0;
        public KConvertWorkBase(IDispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
        }

        public void Process(int nTaskId, JObject json)
        {
            m_nTaskId = nTaskId;
            // The abort flag is reset for each task, because one instance could otherwise carry a
            // cancel into the next task.
            m_bAbort = false;
            bool ret = false;
            string strError = "";
            try
            {
                ret = ProcessImpl(nTaskId, json, out strError);
            }
            catch (Exception e)
            {
                ret = false;
                strError = e.Message;
            }

            KOutput output = new KOutput();
            output.result = ret ? 1 : 0;
            // The error text is cleared on success, so warnings from individual pages are not
            // reported once the task has succeeded.
            strError = ret ? "" : strError;
            m_dispatcher.SendResult(nTaskId, output, strError);
        }

        protected abstract bool ProcessImpl(int nTaskId, JObject json, out string strError);

        /// <summary>
        /// A failed progress send is treated as a cancel from the host. The next CheckAbort then
        /// throws.
        /// </summary>
        protected void UpdateProgress(int nProgress, string strError = "")
        {
            KProgress progress = new KProgress();
            progress.SetProgress(nProgress);
            bool bRet = m_dispatcher.SendProgress(m_nTaskId, progress, strError);
            if (!bRet)//取消
            {
                m_bAbort = true;
            }
        }

        /// <summary>
        /// Throws so the task unwinds into Process, where the result is reported as 0 with the
        /// message "abort task.".
        /// </summary>
        protected void CheckAbort()
        {
            if (m_bAbort)
            {
                throw new Exception("abort task.");
            }
        }
    }
}
