using System;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Dorronix.Src.Dispatch;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Defines;

namespace Dorronix.Src.Convert
{
    class KConvertMain : IWork
    {
        protected IDispatcher m_dispatcher;
        protected IApp m_app = null;
        public KConvertMain(IApp app, IDispatcher dispatcher)
        {
            m_app = app;
            m_dispatcher = dispatcher;
        }

        /// <summary>
        /// A command the factory does not map gets the worker that reports "no impliment.".
        /// </summary>
        public void Process(int nTaskId, KCommandType cmd, JObject json)
        {
            IConvertWork work = KConvertFactory.Create(m_dispatcher, cmd);
            work.Process(nTaskId, json);
        }
    }
}
