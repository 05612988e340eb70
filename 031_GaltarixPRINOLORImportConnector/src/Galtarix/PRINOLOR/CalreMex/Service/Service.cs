/*
 * Runs a Windows service that starts one import process per configured instance and keeps each one
 * watched. OnStart hands the work to a startup thread. That thread creates one WatchDog per
 * instance in turn and polls its Status once a second until it is Started, StartupError, or 120
 * seconds pass while Starting. Each WatchDog thread launches the executable with "SLAVE
 * instance=N" and talks to it over a named pipe, sending one serialized request per line and
 * reading one response line back. On stop, evntToStop halts the startup loop first, then each
 * WatchDog's stopEvent makes its thread send RequestStop, wait and, if needed, kill.
 * WatchDog.status is written by the watchdog thread and read by the service thread.
 */
using System;
using System.Threading;
using System.Diagnostics;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.ServiceProcess;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Management;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System.Reflection;
using Galtarix.Common.DORVOLINLog;
using  System.Collections.Generic;
using System.Xml;
using Galtarix.PRINOLOR.UiStrings;

namespace Galtarix.Prinolor.CalreMex.Service
{
    /// <summary> This class controls the startup and shutdown of the GARDANIX-KCPlugIn service.
    /// On start, a watchdog is started for each import connector instance in the configuration.
    /// Each watchdog runs its own import process and monitors it over a named pipe.
    /// On stop, all watchdogs are signalled to stop their processes.</summary> 
    internal class GARDANIXService : ServiceBase
    {
        /// <summary>
        /// Runs StartupThreadProc, so OnStart can return while instances are still being started
        /// one after another.
        /// </summary>
        private Thread startupThread;
        private Galtarix.PRINOLOR.ImportConnector.Config.ConfigInfo config;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Seconds allowed for one instance. OnStart multiplies it by MAXINSTANCE to ask the
        /// service controller for more time.
        /// </summary>
        protected int SERVICE_START_STOP_TIMEOUT = 120;
        private int MAXINSTANCE = 10; //max number of instance supported. 
        /// <summary>
        /// Set only by DoStop. DoStart checks it before each new instance, and StartupThreadProc
        /// checks it before deciding to exit the process.
        /// </summary>
        private ManualResetEvent evntToStop = new ManualResetEvent(false);
        private Logger _logger = Logger.GetLoggerInstance(typeof(GARDANIXService));
        /// <summary>
        /// Filled by DoStart on the startup thread and walked by DoStop, InstanceCount and
        /// GetNumberOfRunningInstance. A watchdog is added even when its process later fails to
        /// start.
        /// </summary>
        private List<WatchDog> wList = new List<WatchDog>();

        ///<summary>Service class constructor</summary>
        public GARDANIXService()
        {
            InitializeComponent();
        }

        /// <summary>Get the # of instances </summary>
        public int InstanceCount
        {
            get
            {
                if (wList != null)
                    return wList.Count;
                else
                    return 0;
            }
        }
  

        /// <summary>Call this function if you want to start the service in debug mode</summary>
        public void StartDebug()
        {
            // Runs the startup sequence on the calling thread with no extra-time request. A result
            // of 0 ends the process with code -1.
            int numRunningInstances = DoStart();
            if (numRunningInstances == 0)
            {
                Environment.Exit(-1);
            }
        }

        /// <summary>Call this function to stop the service in debug mode</summary>
        public void StopDebug()
        {
            DoStop();
        }
        
       
        #region The OnXXX functions  

        /// <summary> The OS calls this function everytime it receives a startup request.</summary>
        protected  override  void OnStart(string[] args)
        {
            _logger.Info("The service got the OnStart() event");
            // 10 × 120 × 1000 = 1,200,000 ms, so the controller waits up to 20 minutes before
            // treating the start as hung.
            RequestAdditionalTime(MAXINSTANCE * SERVICE_START_STOP_TIMEOUT *1000);
            this.startupThread = new Thread(new ThreadStart(this.StartupThreadProc));
            this.startupThread.Start();
        }

        void StartupThreadProc()
        {
            _logger.Info("The startup thread starts ...");
            int ret = DoStart();
            // When a stop was requested during startup, the zero-instance exit is skipped and
            // DoStop does the shutdown.
            if (evntToStop.WaitOne(0) == false)
            {
                if (ret == 0)
                {
                    // Set before exiting so the service ends with a failure code. The one-second
                    // sleep comes before the event-log entry and the kills.
                    this.ExitCode = -1;
                    Thread.Sleep(1000);
                    LogRegistry.GetLoggerInstanceEx().LogError(GetType(), "GARDANIX-KCPlugIn service has stopped. There are no GARDANIX importer instances running.", EventLogID.TCM_AEF_KC_PLUGIN_STARTUP_ERROR);

                    Process currentProcess = Process.GetCurrentProcess();

                    // Asks WMI for every process whose parent is this service and kills each one.
                    // Environment.Exit does not end child processes, so any started instance would
                    // otherwise keep running.
                    ManagementObjectSearcher query = new ManagementObjectSearcher(
                        string.Format("Select * From Win32_Process Where ParentProcessID={0}", currentProcess.Id));

                    foreach (ManagementObject childProcess in query.Get())
                    {
                        Process.GetProcessById(Convert.ToInt32(childProcess["ProcessID"])).Kill();
                    }

                    Environment.Exit(-1);
                }
                _logger.Info(string.Format("{0} GARDANIX importer instance(s) were started. ", ret));
            }
        }

        private int DoStart()
        {
            _logger.Info("starting GARDANIX-KCPlugIn service ...");
            // Load the configuration
            try
            {
                // A failed load logs the message and returns 0 before any watchdog exists, so
                // wList stays empty.
                config = ConfigInfo.Load(true);
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("The configuration could not be loaded.{0}", ex.Message), EventLogID.TCM_AEF_KC_PLUGIN_STARTUP_ERROR);
                // there is nothing funnel message,this is a configuration problem
                return 0;
            }

            _logger.Info(string.Format("Running {0} instance of import connector",config.InstanceConfiguration.Count));

            try
            {
                // Instances start one at a time: the next is created only after the wait loop for
                // the current one ends, so a slow instance delays all the later ones.
                for (int i = 0; i < config.InstanceConfiguration.Count; i++)
                {
                    // Checked once per instance only. A stop that arrives during the wait loop
                    // below takes effect before the next instance.
                    if (evntToStop.WaitOne(0) == true)
                    {
                        break;
                    }
                    _logger.Info(string.Format("starting Instance {0}",i));

                    // DoStart on the watchdog only starts its thread. The status it reports begins
                    // as Starting and changes when the thread or pipe replies set it.
                    WatchDog wt = new WatchDog(i);
                    wList.Add(wt);
                    wt.DoStart();

                    int sec = 0;
                    bool loop = true;
                    // Polls once a second. Example: an instance still Starting at the 120th poll
                    // logs a timeout and the loop moves on without stopping that watchdog. The
                    // 120-second check runs only under Starting, so any other status keeps this
                    // loop waiting.
                    while (loop == true)
                    {
                        System.Threading.Thread.Sleep(1000);
                        sec++;

                        switch (wt.Status)
                        {
                            case eGARDANIXStausMessage.Started:
                                loop = false;
                                break;
                            case eGARDANIXStausMessage.StartupError:
                                _logger.Error(string.Format("Instance {0} stopped with startup error.",i));
                                loop = false;
                                break;
                            case eGARDANIXStausMessage.Starting:
                                if (sec >= 120)
                                {
                                    _logger.Error(string.Format("Instance{0} did not start within {1} seconds", i, sec));
                                    loop = false;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Counts statuses at this moment, so an instance that timed out while Starting but
                // started later is not counted here.
                if (GetNumberOfRunningInstance() == 0)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "There are no GARDANIX importer instances running", EventLogID.TCM_AEF_KC_PLUGIN_STARTUP_ERROR);                   
                }

            }
            catch (Exception mse)
            {
                // An exception here ends the loop over instances, but the started message is still
                // logged and the current running count is returned.
                _logger.Error(string.Format("DoStart :{0}", mse.Message));
            }

            LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), "The GARDANIX-KCPlugIn service has started", EventLogID.TCM_AEF_SERVICE_STARTED_INFO);
            return (GetNumberOfRunningInstance());
        }
        /// <summary>Count the number of instances started </summary>
        private int GetNumberOfRunningInstance()
        {
            int runningInstanceCount = 0;
            // Includes only watchdogs whose latest status is Started.
            for (int i = 0; i < wList.Count; i++)
            {
                if (wList[i].Status == eGARDANIXStausMessage.Started)
                    runningInstanceCount++;
            }
            return runningInstanceCount;
        }
        /// <summary> The OS calls this function everytime it receives a stop request.</summary>
        protected override void OnStop()
        {
            _logger.Info("The service got the OnStop() event");
            DoStop();
        }

        private void DoStop()
        {
            // Set first so the startup thread adds no more instances. It also tells
            // StartupThreadProc not to force a process exit.
            evntToStop.Set();
            if (this.startupThread != null && this.startupThread.IsAlive)
            {
                // Waits up to 30 s for the startup thread, then aborts it. Only after that are the
                // watchdogs in wList stopped, each in list order.
                if (this.startupThread.Join(30000) == false)
                {
                    this.startupThread.Abort();

                }
            }
            for (int i = 0; i < wList.Count; i++)
            {
                // Each Stop can block up to 20 s for its watchdog thread, so with many instances
                // the total stop time grows by instance.
                wList[i].Stop();
            }
            LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), "GARDANIX-KCPlugIn service has stopped", EventLogID.TCM_AEF_SERVICE_STOPPED_INFO);
        }
        #endregion
        #region Init the Logger for Service
        private void ConfigureLogger()
        {
            string logFilePath = BrandProviderRegistry.Instance().GetLogFilePath();
            // Rebuilds the path from its directory, file name and extension, which gives back the
            // same path. The listener name is set on the same shared logger instance.
            Logger.GetLoggerInstance(typeof(GARDANIXService)).sLogFile = Path.Combine(Path.GetDirectoryName(logFilePath), Path.GetFileNameWithoutExtension(logFilePath) + Path.GetExtension(logFilePath));
            Logger.GetLoggerInstance(typeof(GARDANIXService)).sListenerName = "Master";
            FileInfo fileInfo = new FileInfo(BrandProviderRegistry.Instance().GetLoggerFilePath());
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fileInfo.FullName);

            // Debug logging is turned on only when the value attribute of logger/root/level is
            // exactly "DEBUG", with case counting. A missing node or attribute throws instead of
            // falling back to false.
            if (xmlDoc.SelectSingleNode("logger/root/level").Attributes["value"].Value == "DEBUG")
            {
                Logger.GetLoggerInstance(typeof(GARDANIXService)).IsDebugEnabled = true;
            }
            else
            {
                Logger.GetLoggerInstance(typeof(GARDANIXService)).IsDebugEnabled = false;
            }
        }
        #endregion


        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose. Base cleanup
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

   

        /// <summary>Initialize the default Service configuration</summary>
        private void InitializeComponent()
        {
            this.AutoLog = false;
            this.ServiceName = "GARDANIX-KCPlugIn";
        }
    }

    /// <summary> This class monitors a running slave process. It detects if slave process is down and restart
    /// it. If it receive a stop signal it notifies the slave to stop and waits for its clean termination.</summary>
    internal class WatchDog
    {
        /// <summary>
        /// One WatchDog owns one child process and one pipe connection for its instance number. All
        /// of its state is used by the thread that ThreadLoop runs on, apart from Stop and Status.
        /// </summary>
        private Logger _logger = Logger.GetLoggerInstance(typeof(WatchDog));
        private string processPath;
        private Thread watchDogThread;
        private Process proc;
        private NamedPipeClientStream pipeClient;
        private string svcEndPoint;
        private int instanceNumber;
        private string logPrefix;
        /// <summary>
        /// Set alone, it means shut down. Set together with retryEvent, ThreadLoop treats it as a
        /// restart request, clears both and carries on.
        /// </summary>
        private ManualResetEvent stopEvent = new ManualResetEvent(false);
        private ManualResetEvent retryEvent = new ManualResetEvent(false);
        private StreamWriter pipeClientStreamWriter;
        private StreamReader pipeClientStreamReader;
        /// <summary>
        /// Counts every time ThreadLoop handles stopEvent, whether as a restart or a shutdown. The
        /// third time ends the loop.
        /// </summary>
        private int retryCount = 0;
        /// <summary>
        /// Written by the watchdog thread from StartProcess failures and pipe replies, and polled
        /// by the service's startup loop.
        /// </summary>
        private eGARDANIXStausMessage status = eGARDANIXStausMessage.Starting;
        public WatchDog(int instance)
        {
            this.instanceNumber = instance;
        }

        /// <summary> Start the watch dog thread </summary>
        public void DoStart()
        {
            // Set before the thread starts so its first log lines already carry the prefix. The
            // reset clears a stop left over from an earlier run.
            logPrefix = string.Format("Instance={0}:", instanceNumber);
            stopEvent.Reset();
            watchDogThread = new Thread(new ParameterizedThreadStart(ThreadLoop));
            watchDogThread.Start(instanceNumber);
        }

        /// <summary>Get the Status </summary>
        public eGARDANIXStausMessage Status
        {
            get
            {
                return status;
            }
        }

        /// <summary>Get the Process Path </summary>
        public string ProcessPath
        {
            get
            {
                return processPath;
            }
        }

        /// <summary>Signal watch dog thread for termination.</summary>
        public void Stop()
        {
            _logger.Info(string.Format("{0}Watchdog got Stop message.Signal worker thread to terminate", logPrefix));

            // Wakes ThreadLoop's 500 ms wait so it sends RequestStop. That path itself can wait up
            // to 60 s for the process, which is longer than the 20 s join below.
            stopEvent.Set();

            if (watchDogThread.Join(20000) == false)
            {
                _logger.Error(string.Format("{0},The worker thread did not terminate", logPrefix));
                // After an abort the child may still be running, so it is killed here. Errors such
                // as the process already being gone are only logged.
                watchDogThread.Abort();
                try
                {
                    if (proc != null && proc.HasExited == false)
                    {
                        proc.Kill();
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("{0}{1}", logPrefix, e.Message));
                }
            }
        }


        /// <summary>Start the import process for the given instance and connect to its named pipe. </summary>
        private void StartProcess(int instance)
        {
            // The child is told it is a SLAVE and which instance it serves. The instance number
            // also forms the pipe name below, so both sides must agree on it.
            ProcessStartInfo info = new ProcessStartInfo(processPath, string.Format("SLAVE instance={0}", instance.ToString()));
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = false;
            info.RedirectStandardError = false;
            info.Verb = "runas";
            

            _logger.Info(string.Format("{0}starting process {1} {2}", logPrefix, info.FileName, info.Arguments));

            try
            {

                _logger.Debug(string.Format("{0}StartProcess.Begin", logPrefix));

                // Start the process

                if (proc != null)
                {
                    // Releases the handle of the previous child before a restart starts a new one.
                    proc.Dispose();
                    proc = null;
                }
                proc = Process.Start(info);

                // create a named pipe client
                Thread.Sleep(500);

                // D4 pads to four digits: instance 3 gives "KICPIPE0003". This must match the name
                // the child's pipe server uses.
                svcEndPoint = "KICPIPE" + instance.ToString("D4");

                _logger.Debug(string.Format("{0}create NamedPipeClientStream {1} ", logPrefix, svcEndPoint));
                pipeClient = new NamedPipeClientStream(".", svcEndPoint, PipeDirection.InOut, PipeOptions.Asynchronous);

                _logger.Debug(string.Format("{0}Connect to NamedPipeClientStream {1} ", logPrefix, svcEndPoint));
                // Connect is retried until the server end exists, and gives up when the worker
                // exits or a stop is requested.
                while (true)
                {
                    try
                    {
                        // Each attempt waits 500 ms. A timeout is retried unless the child has
                        // already exited or a stop was requested, and then the TimeoutException
                        // reaches the catch below.
                        pipeClient.Connect(500);
                        break;
                    }
                    catch (System.TimeoutException)
                    {
                        if (proc.HasExited == true || stopEvent.WaitOne(0) == true)
                            throw;
                    }
                }

                _logger.Debug(string.Format("{0}Create StreamWriter for NamedPipeClientStream {1} ", logPrefix, svcEndPoint));
                pipeClientStreamWriter = new StreamWriter(pipeClient);
                // Each request line must reach the child before ReadLine waits for its reply.
                // Without AutoFlush the line can stay buffered and ReadLine blocks.
                pipeClientStreamWriter.AutoFlush = true;

                _logger.Debug(string.Format("{0}Create StreamReader for NamedPipeClientStream {1} ", logPrefix, svcEndPoint));
                pipeClientStreamReader = new StreamReader(pipeClient);

                _logger.Debug(string.Format("{0}StartProcess.End", logPrefix));

            }
            catch (Exception e)
            {
                _logger.Error(string.Format("{0}error starting process {1}", logPrefix, e.Message));
                // A failure outside a stop sets both events, which ThreadLoop handles as a restart
                // request. During a stop only the status changes.
                status = eGARDANIXStausMessage.StartupError;
                if (stopEvent.WaitOne(0) == false)
                {
                    retryEvent.Set();
                    stopEvent.Set();
                }
            }
        }

        private void ThreadLoop(object args)
        {
            _logger.Info(string.Format("{0}Watchdog thread is starting ", logPrefix));


            // the maximum time we wait for import process to exit after we send the stop command.
            int MAX_STOPTIMEOUT = 60;
            int instance = (int)args;

            // The child executable is looked for in the same folder as this assembly.
            processPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Galtarix.Prinolor.CalreMex.exe") ?? "";
            try
            {

                StartProcess(instance);

                _logger.Info(string.Format("{0}Connected to pipe {1}", logPrefix, svcEndPoint));

                while (true)
                {
                    // A lost pipe is thrown away every time. The child is restarted only if it is
                    // gone, after a 5 s pause, so a still-running child without a pipe is left to
                    // itself.
                    if (pipeClient == null || pipeClient.IsConnected == false)
                    {
                        _logger.Info(string.Format("{0}The pipe has been disconnected", logPrefix));
                        if (pipeClient != null)
                            pipeClient.Dispose();
                        pipeClient = null;

                        if (proc == null ||
                            (proc != null && proc.HasExited == true))
                        {
                            // restart
                            Thread.Sleep(5000);
                            StartProcess(instance);
                        }
                    }
                    // If the service got the OnStop() event it signals this event
                    if (stopEvent.WaitOne(500))
                    {
                        retryCount++;
                        // Ask the process to stop
                        GARDANIXMessageRequest msg = new GARDANIXMessageRequest(eGARDANIXMessage.RequestStop);
                        if (pipeClient != null && pipeClient.IsConnected == true)
                        {
                            // RequestStop is sent only when the pipe is connected. With no pipe
                            // the process is neither told nor waited for here.
                            pipeClientStreamWriter.Write(string.Format("{0}\n", Util.Serialize(msg)));

                            _logger.Info(string.Format("{0}Wait for process {1} to exit  ...", logPrefix, proc.Id));

                            if (proc.WaitForExit(MAX_STOPTIMEOUT * 1000) == false)
                            {
                                _logger.Error(string.Format("{0}Process {1} did not stop within {2} seconds",
                                    logPrefix, proc.Id, MAX_STOPTIMEOUT));
                                proc.Kill();
                            }
                            else
                            {
                                _logger.Info(string.Format("{0}Process {1} has exited.", logPrefix, proc.Id));
                            }
                        }
                        //  check if we need to restart the process
                        if (retryEvent.WaitOne(0) == false)
                        {
                            // no retry. exit loop.
                            break;
                        }
                        else
                        {
                            stopEvent.Reset();
                            retryEvent.Reset();
                            // is the a retry count collision ?
                            if (retryCount > 2)
                            {
                                _logger.Error(string.Format("{0} starting process failed 3 times. ", logPrefix));
                                break;
                            }
                        }
                    }
                    // try to read the status
                    try
                    {
                        // One status request and one response per pass. ReadLine blocks until the
                        // child answers or closes its end, and returns null at end of stream,
                        // which skips the update.
                        GARDANIXMessageRequest msg = new GARDANIXMessageRequest(eGARDANIXMessage.RequestStatus);
                        var requestText = Util.Serialize(msg);

                        if (pipeClient != null && pipeClient.IsConnected == true)
                        {
                            _logger.Debug(string.Format("{0}send message request {1}", logPrefix, requestText));

                            pipeClientStreamWriter.Write(string.Format("{0}\n", requestText));

                            if (pipeClient.IsConnected == true)
                            {
                                string s = pipeClientStreamReader.ReadLine();
                                if (string.IsNullOrEmpty(s) == false)
                                {
                                    var resp = Util.Deserialize<GARDANIXMessageResponse>(s);
                                    _logger.Debug(string.Format("{0}Got message response {1} param {2} ", logPrefix, resp.Message, resp.Param));
                                    if (resp != null)
                                    {
                                        // The child's own status replaces the watchdog's. A
                                        // reported StartupError turns into the same restart
                                        // request that StartProcess makes.
                                        status = resp.Param;
                                        if (status == eGARDANIXStausMessage.StartupError)
                                        {
                                            retryEvent.Set();
                                            stopEvent.Set();
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Pipe or parse errors are logged and the loop goes on, so one bad reply
                        // does not end the watchdog.
                        _logger.Error(string.Format("{0}{1}", logPrefix, e.Message));
                    }
                }
                // Closing the writer also closes the pipe stream under it. Any error while closing
                // is ignored because the thread is ending anyway.
                if (pipeClient != null && pipeClient.IsConnected == true)
                {
                    try
                    {
                        // close the pipe
                        pipeClientStreamWriter.Close();
                        pipeClient.Close();
                    }
                    catch
                    {}
                }
                _logger.Info(string.Format("{0}Watchdog loop ended", logPrefix));
            }
            catch (Exception e)
            {
                // Anything not caught inside the loop ends the watchdog thread with only a log
                // entry. The child process is not stopped here.
                _logger.Error(string.Format("{0}{1}", logPrefix, e.Message));

            }


        }
    }

    #region Named Pipe messages.
    /// <summary>
    /// Message names the request or reply kind. Util.Serialize and Util.Deserialize turn these
    /// objects into the text lines sent over the pipe.
    /// </summary>
    public class GARDANIXMessageBase
    {
        public eGARDANIXMessage Message;

        public GARDANIXMessageBase()
        { }

        public GARDANIXMessageBase(eGARDANIXMessage msg)
        {
            Message = msg;
        }

    }
    /// <summary>
    /// Sent by the watchdog as RequestStatus or RequestStop, one serialized object per line.
    /// </summary>
    public class GARDANIXMessageRequest : GARDANIXMessageBase
    {
        public GARDANIXMessageRequest() : base() { }
        public GARDANIXMessageRequest(eGARDANIXMessage msg) : base(msg) { }


    }

    /// <summary>
    /// Param carries the child's status, which ThreadLoop copies into WatchDog.status.
    /// </summary>
    public class GARDANIXMessageResponse : GARDANIXMessageBase
    {
        public eGARDANIXStausMessage Param;
        public GARDANIXMessageResponse() : base() { }

        public GARDANIXMessageResponse(eGARDANIXMessage msg, eGARDANIXStausMessage param) : base(msg)
        {
            Param = param;
        }
    }

    #endregion

}
