using Dorronix.Src.Constant;
using Dorronix.Src.Convert;
using Dorronix.Src.Defines;
using Dorronix.Src.Dispatch;
using Dorronix.Src.License;
using Dorronix.Src.Log;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Operate;
using Dorronix.Src.Protocol;
using Newtonsoft.Json.Linq;
using System;

namespace Dorronix.Src.App
{
    /// <summary>
    /// The worker process: connects to the host's pipe, checks the licence file, then takes
    /// tasks one by one, runs each through the convert or operate family and finally sends exit.
    /// Usage: kdorronix &lt;pipe name&gt; [core id]
    /// </summary>
    class KApp : IApp
    {
        protected KLicenseHost m_licenseHost = new KLicenseHost();

        public KLicenseHost GetLicenseHost()
        {
            return m_licenseHost;
        }

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: kdorronix <pipe name> [core id]");
                return 1;
            }
            int nCoreId = args.Length > 1 ? int.Parse(args[1]) : 0;
            return new KApp().Run(args[0], nCoreId);
        }

        public int Run(string strServerName, int nCoreId)
        {
            KPipeDispatcher dispatcher = new KPipeDispatcher();
            if (!dispatcher.Initialize(strServerName))
                return 2;
            dispatcher.SetCoreID(nCoreId);
            try
            {
                // Without the licence file no task is taken.
                if (!m_licenseHost.Initialize())
                {
                    dispatcher.SendExit(0, Text.EXCEPTION_NO_LICENSE);
                    return 3;
                }

                KTaskPool pool = new KTaskPool(dispatcher);
                while (pool.TryGetTask(out int nTaskId, out JObject task))
                {
                    KLog.m_nTaskID = nTaskId;
                    RunTask(dispatcher, nTaskId, task);
                }
                dispatcher.SendExit(0, "");
                return 0;
            }
            finally
            {
                dispatcher.Uninitialize();
            }
        }

        /// <summary>
        /// Commands the operate factory knows go to the operate family, all others to the convert
        /// family. A failure outside the worker (e.g. a refused licence) is sent as the result.
        /// </summary>
        protected void RunTask(IDispatcher dispatcher, int nTaskId, JObject task)
        {
            try
            {
                KCommandType cmd;
                if (!Enum.TryParse(task.Value<string>("cmd"), out cmd))
                    cmd = KCommandType.none;
                IWork work;
                if (KOperateFactory.Create(dispatcher, cmd) != null)
                    work = new KOperateMain(this, dispatcher);
                else
                    work = new KConvertMain(this, dispatcher);
                work.Process(nTaskId, cmd, task);
            }
            catch (Exception ex)
            {
                KLog.WriteLog("task " + nTaskId + " failed: " + ex);
                dispatcher.SendResult(nTaskId, new Protocol.Operate.KOutput(), ex.Message);
            }
        }
    }
}
