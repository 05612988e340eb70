/*
 * Entry point for operate commands: it activates licences, asks the factory for the worker that
 * matches the command and runs that worker with the task id and the request JSON.
 */
using Dorronix.Src.Defines;
using Dorronix.Src.Log;
using Newtonsoft.Json.Linq;
using static System.Net.Mime.MediaTypeNames;
using Dorronix.Src.Protocol;

namespace Dorronix.Src.Operate
{
    class KOperateMain : IWork
    {
        protected IDispatcher m_dispatcher;
        protected IApp m_app = null;

        public KOperateMain( IApp app, IDispatcher dispatcher)
        {
            m_app = app;
            m_dispatcher = dispatcher;
        }

        /// <summary>
        /// Activates licences on every call, before the worker is created and run.
        /// </summary>
        public void Process(int nTaskId, KCommandType cmd, JObject json)
        {
            //activate license
            m_app.GetLicenseHost().ActiveAll();

            IOperateWork work = KOperateFactory.Create(m_dispatcher, cmd);
            work.Process(nTaskId, json);
        }
    }
}
