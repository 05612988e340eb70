/*
 * Base for operate workers: Process resets per-task state, runs the subclass's ProcessImpl, turns
 * any exception into a failure and then sends exactly one result through the dispatcher.
 * Subclasses report progress with UpdateProgress and call CheckAbort at safe points to stop early.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.Defines;
using System;

namespace Dorronix.Src.Operate
{
    abstract class KOperateWorkBase : IOperateWork
    {
        protected IDispatcher m_dispatcher = null;
        /// <summary>
        /// Set when the dispatcher rejects a progress report; reset at the start of each Process.
        /// </summary>
        protected bool m_bAbort = false;
        protected int m_nTaskId = 0;     // 当前任务ID

        public KOperateWorkBase(IDispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
        }

        public void Process(int nTaskId, JObject json)
        {
            m_nTaskId = nTaskId;
            m_bAbort = false;

            bool bRet = false;
            string strError = "";
            try
            {
                bRet = ProcessImpl(nTaskId, json, out strError);
            }
            catch (Exception ex)
            {
                // This also catches the exception thrown by CheckAbort, so a cancelled task
                // reports result 0 with the message "abort task.".
                bRet = false;
                strError = ex.Message;
            }

            Protocol.Operate.KOutput output = new Protocol.Operate.KOutput();
            output.result = bRet ? 1 : 0;
            m_dispatcher.SendResult(nTaskId, output, strError);
        }

        // 执行进度
        protected void UpdateProgress(int nProgress, string strError = "")
        {
            Protocol.Operate.KProgress progress = new Protocol.Operate.KProgress();
            progress.SetProgress(nProgress);

            bool bRet = m_dispatcher.SendProgress(m_nTaskId, progress, strError);

            // A false return from the dispatcher is taken as a request to cancel the task.
            if (!bRet)
            {
                m_bAbort = true;
            }
        }

        // 中断返回
        protected void CheckAbort()
        {
            if (m_bAbort)
            {
                throw new Exception("abort task.");
            }
        }

        protected abstract bool ProcessImpl(int nTaskId, JObject json, out string strError);
    }


}
