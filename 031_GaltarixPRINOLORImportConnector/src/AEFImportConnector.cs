/*
 * Runs the importer as a Windows service, in debug, as a TCSRV call-out module or as a child
 * instance. DoStart opens a named pipe for a controlling process, loads the configuration, and
 * builds one MessageMonitor per active connection, each with a processor for every destination it
 * uses. It then starts those monitors. Licensing, the lock delete worker and the web service host
 * are set up only in instance 0. The static _monitors list and the hasStarted status reported over
 * the pipe are shared between startup, the pipe thread, TCSRV and OnStop, which stops all monitors
 * in escalating phases before releasing the pool, the web service host and the license provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Startup.Commands;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.MessageSource;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Prinolor.CalreMex.Service;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Security.Principal;
using System.IO.Pipes;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Security.Cryptography;
using Galtarix.Common.DORVOLINLog;
using System.Net;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Xml;


namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// Implementation of AEFImportConnector in form of windows base service.
    /// </summary>
	 [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class AEFImportConnector : ServiceBase
	{
        /// <summary>
        /// One logger per class type; debug and diagnostic lines go here, while operator-facing
        /// events go through LogRegistry with an EventLogID.
        /// </summary>
        Logger _logger = Logger.GetLoggerInstance(typeof(AEFImportConnector));
        /// <summary>
        /// Value in seconds; OnStart and OnStop multiply it by 1000 because RequestAdditionalTime
        /// takes milliseconds, so 120 asks the Service Control Manager for 120000 ms.
        /// </summary>
        protected int SERVICE_START_STOP_TIMEOUT = 120;
        /// <summary>
        /// Gets or sets the startup mode. 
        /// </summary>
        /// <value>
        /// The startup mode.
        /// </value>
        public EMode StartupMode { get; set; }

        /// <summary>
        /// Startup modes.
        /// Service = windows service
        /// TSCRV = TCSRV call out module
        /// DEBUG = Debug in Visual Studio
        /// </summary>
        public enum EMode
        {
            Service = 0,
            TCSRV = 1,
            DEBUG = 2,
            /// <summary>
            /// Instance mode makes DoStart run the pipe thread as a foreground thread, so the
            /// process stays alive while the pipe loop is serving.
            /// </summary>
            Instance = 3
        }

        /// <summary>
        /// Gets or sets a system wide monitors list. This should be a singleton later.
        /// Collects all instances of monitors. One for each connection.
        /// </summary>
        /// <value>
        /// The _monitors.
        /// </value>
        internal static List<MessageMonitor> _monitors = null;

        /// <summary>
        /// _message processors pool
		/// Collects all destinations.
        /// </summary>
        private List<IMessageProcessor> processorPool = null;

        /// <summary>
        /// The _stopping. To be able to throw away connections. 
        /// </summary>
        private bool _stopping = false;

        /// <summary>
        /// Gets or sets the name of the instance.
        /// </summary>
        /// <value>
        /// The name of the instance.
        /// </value>
        public string InstanceName { get; set; }


        /// <summary>
        /// The needed number to open the right connections
        /// </summary>
        private Galtarix.Prinolor.CalreMex.Service.eGARDANIXStausMessage hasStarted = Galtarix.Prinolor.CalreMex.Service.eGARDANIXStausMessage.Starting;
        
		/// <summary>
        ///instance number for filtering , we do not know the instance number in OnStart 
        ///see http://stackoverflow.com/questions/7046883/windows-services-onstart-incoming-command-line-arguments-doesnt-get-passed-thr
		/// </summary>
        private int instanceNumber;

        /// <summary>
        /// The instance number shared within the process
        /// </summary>
        public static int InstanceNumber = -1;

        // To make things easier we only have a single instance of the lock delete worker which will
        // read the existing locks from all connections defined in the configuration.
        internal static LockDeleteWorker _lockDeleteWorker;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Built by ConfigureWebservices and reused in the open, close and error log lines; it
        /// stays empty unless instance 0 configured web services.
        /// </summary>
        private string webServiceAddress = string.Empty;

        /// <summary>
        /// Created by ConfigureWebservices but opened only at the end of DoStart. It is set back to
        /// null whenever configuring or opening fails, so OnStop closes it only when it exists.
        /// </summary>
        private ServiceHost webServiceHost = null;

        /// <summary>
        /// Single-client pipe owned by the pipe thread and closed when PipeLoop leaves its loop.
        /// </summary>
        private NamedPipeServerStream pipeServer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instanceNumber">Instance number</param>
        public AEFImportConnector(int instanceNumber)
        {
            // The static copy is read elsewhere in the process (DoStart hands it to
            // Attachment.InstanceId), while the instance field is what this object uses for
            // licensing, pipe naming and log messages.
            InstanceNumber = instanceNumber;
            this.instanceNumber = instanceNumber;

            // InitializeComponent sets a fixed ServiceName; the next assignments override the
            // startup mode and replace that name with the brand-specific one, so this call must
            // come first.
            InitializeComponent();
            this.StartupMode = EMode.Service;

            this.ServiceName = BrandProviderRegistry.Instance().GetServiceName();
        }

        /// <summary>
        /// Merges the default settings file into the installed exe config in the current directory.
        /// It runs only when the stored UpdatedByVersion differs from the current format version,
        /// and it writes the file only in that case.
        /// </summary>
        public static void updateInstalledExeConfig()
        {
            XmlDocument doc = new XmlDocument();
            // read the current configwith defaults from brand specific xml 
            XmlDocument ret = new XmlDocument();
            // Both files are resolved against the current working directory, not the assembly
            // location, so the caller must start the process in the program folder.
            string execpath=Environment.CurrentDirectory;
            doc.Load(execpath + "\\appDefault.config");
            ret.Load(execpath + "\\Galtarix.Prinolor.CalreMex.exe.config");
            // check version 
            string appsettingspath = "/configuration/applicationSettings/Galtarix.PRINOLOR.ImportConnector.Properties.Settings";
            XmlNode oldAppSettingsNode = doc.SelectSingleNode(appsettingspath);
            XmlNode appSettingsNode = ret.SelectSingleNode(appsettingspath);
            // UpdatedByVersion records which format version last merged defaults into this file; a
            // matching value means the merge has already been done.
            XmlNode runVersionNode =ret.SelectSingleNode(appsettingspath + "/setting[@name='UpdatedByVersion']");
            if (runVersionNode==null)
            {
                // New setting elements are cloned from the first child of the installed section,
                // which must therefore be a setting element with a name attribute and a value
                // child, not a comment.
                runVersionNode = appSettingsNode.ChildNodes[0].Clone();
                runVersionNode.Attributes["name"].Value = "UpdatedByVersion";
                runVersionNode.ChildNodes[0].InnerText = "";
                appSettingsNode.AppendChild(runVersionNode);
            }
            // Early exit keeps user edits untouched once this version has merged; nothing is saved
            // on this path.
            if (runVersionNode.ChildNodes[0].InnerText == BrandProviderRegistry.Instance().GetFormatVersionNumber())
            {
                return;
            }
            // The version is stamped in memory before the merge and reaches disk only through the
            // Save at the end, so an exception during the merge leaves the file unchanged.
            runVersionNode.ChildNodes[0].InnerText = BrandProviderRegistry.Instance().GetFormatVersionNumber();
            // clear settings not in default anymore
            for (int i = appSettingsNode.ChildNodes.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so that RemoveChild does not shift the indices of nodes
                // not yet visited.
                XmlNode currentkeynode = appSettingsNode.ChildNodes[i];
                if (currentkeynode is System.Xml.XmlComment)
                {
                    continue;
                }
                if (currentkeynode.Attributes["name"].Value==  "UpdatedByVersion" )
                {
                    continue;
                }
                // Each setting is looked up by name in the defaults; a setting with no entry there
                // has been dropped from the defaults and is removed from the installed file.
                XmlNode oldValueNode = oldAppSettingsNode.SelectSingleNode("setting[@name='" + currentkeynode.Attributes["name"].Value + "']");
                if (oldValueNode == null)
                {
                    appSettingsNode.RemoveChild(currentkeynode);
                }
            }
            // set all from default if not present
            foreach (XmlNode currentkeynode in oldAppSettingsNode.ChildNodes)
            {
                // Comments in the defaults carry no name attribute, so they are skipped before the
                // name lookup.
                if( currentkeynode is XmlComment)
                {
                    continue;
                }
                XmlNode currentValueNode = appSettingsNode.SelectSingleNode("setting[@name='" + currentkeynode.Attributes["name"].Value + "']");
                if (currentValueNode == null)
                {
                    // Settings missing from the installed file are added with the name,
                    // serializeAs and value taken from the default entry.
                    currentValueNode= appSettingsNode.ChildNodes[0].Clone();
                    currentValueNode.Attributes["name"].Value = currentkeynode.Attributes["name"].Value;
                    currentValueNode.Attributes["serializeAs"].Value = currentkeynode.Attributes["serializeAs"].Value;
                    currentValueNode.ChildNodes[0].InnerText = currentkeynode.ChildNodes[0].InnerText;
                    appSettingsNode.AppendChild(currentValueNode);
                }
                else
                {
                    // Every default setting that also exists in the installed file must carry an
                    // oldDefault attribute, which holds the previous release's default value.
                    string defaltvalueinODIF=currentkeynode.Attributes["oldDefault"].Value;
                    string defaltvalueinInstall= currentValueNode.ChildNodes[0].InnerText;

                    // The installed value is replaced only if it still equals the old default,
                    // meaning the user never changed it. Example: oldDefault "10", installed "10",
                    // new default "20" gives "20"; an installed "15" stays "15".
                    if( defaltvalueinODIF == defaltvalueinInstall )
                    {
                        if( defaltvalueinODIF!=(currentkeynode.ChildNodes[0].InnerText))
                        {
                            currentValueNode.ChildNodes[0].InnerText = currentkeynode.ChildNodes[0].InnerText;
                        }
                    }

                }
            }
            // Writes the merged settings, including the new UpdatedByVersion, back over the
            // installed config.
            ret.Save(execpath + "\\Galtarix.Prinolor.CalreMex.exe.config");
        }

		/// <summary>
		/// Used when not started as windows service but as GUI debug version
		/// </summary>
		public void Run()
		{
			
			// Creates the shared monitor list before TCSRV receives it; DoStart fills this same
			// list, so TCSRV sees every monitor added later.
			InitCommon();
			_logger.Debug("Starting from TCSRV ...");
			_logger.Debug("Current user ..." + WindowsIdentity.GetCurrent().Name);
			// The config merge happens in this mode only; OnStart does not call it.
			updateInstalledExeConfig();
			// InstanceName must be set by the caller before Run, because ToString is called on it
			// here.
			_logger.Info (string.Format ("InstanceName={0}", InstanceName.ToString()));


			TCSRV tcsrv = new TCSRV(_monitors, InstanceName);
            // TCSRV is started before DoStart and marked ready only after it, so it can answer
            // while startup is still running.
            tcsrv.Start();
		
			DoStart();

			tcsrv.SetReady();

            _logger.Debug("Entering loop and waiting for TCSRV shutdown");
            // Polls once per second until TCSRV asks for shutdown or OnStop sets _stopping, which
            // it does only for the IsPRINOLOR brand.
            while (!tcsrv.ShutdownRequest && !_stopping)
            {
                System.Threading.Thread.Sleep(1000);
            }
            _logger.Debug("Shutdown requested ...");
            // ServiceBase.Stop runs OnStop, which stops the monitors and releases the resources.
            this.Stop();
		}
		
		public void StartDebug()
		{
			// Runs the same startup path as the service with no arguments; StartupMode decides
			// whether extra SCM time is requested.
			OnStart(null);					
		}
		public void StopDebug()
		{
			OnStop();					
		}
		
		private void InitCommon()
		{
			// Each start replaces the static list, so monitors from an earlier start are no longer
			// reachable through it.
			_monitors = new List<MessageMonitor>();					
		}

		/// <summary>
		/// Start as windows service instance.
		/// </summary>
		public void StartInstance()
		{
			// Starts the connector inside an already running process instead of through the
			// Service Control Manager; the arguments are not used by OnStart.
			OnStart(null);					
		}

		/// <summary>
		/// Stop as windows service instance
		/// </summary>
		public void StopInstance()
		{
			OnStop();					
		}
		/// <summary>
		/// Handles startup errors.
		/// </summary>
		/// <remarks>The instance number is added to the message so the operator can find out which service not always shows this information in the event log. </remarks>
		/// <param name="errorMessage">The error message</param>
		private void OnStartupError(string errorMessage)
		{
            // Writes the error to the event log with the instance number and product short name.
            // Example: instance 2 with "There are no connections configured" reads "<short name>
            // importer (Instance=2) There are no connections configured ...".
            LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("{2} importer (Instance={0}) {1}", instanceNumber, errorMessage, BrandProviderRegistry.Instance().GetProductShortName()), EventLogID.TCM_AEF_KC_PLUGIN_STARTUP_ERROR);
            // Stores the error as the brand's last error; DoStart clears it to code 0 only when
            // startup reaches its end.
            BrandProviderRegistry.Instance().SetLastError(EventLogID.TCM_AEF_KC_PLUGIN_STARTUP_ERROR, errorMessage);
			// The pipe loop reports this status on the next RequestStatus, so the controlling
			// process learns about the failure.
			hasStarted = eGARDANIXStausMessage.StartupError;
		}

        /// <summary>
        /// When implemented in a derived class, executes when a Start command is sent to the service by the Service Control Manager (SCM) or when the operating system starts (for a service that starts automatically). 
        /// Specifies actions to take when the service starts.        
        /// </summary>
        /// <param name="args">Data passed by the start command.</param>
		protected override void OnStart(string[] args)
		{
			// The monitor list is recreated on every start, so a restart begins with no monitors.
			InitCommon();

			if (StartupMode == EMode.Service)
			{
                // Asks the SCM for 120 seconds more so slow connection and license setup does not
                // make the start time out.
                RequestAdditionalTime(SERVICE_START_STOP_TIMEOUT * 1000);
				_logger.Info("Starting as windows service ... ");
			}
			else if (StartupMode == EMode.DEBUG)
			{
				_logger.Info("Starting debug ... ");
			}

			DoStart();
			// DoStart returns normally even on failure, so success is read from hasStarted, which
			// is Started only if no later step reported a startup error.
			if (hasStarted == eGARDANIXStausMessage.Started)
			{
				LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), string.Format ("{1} Importer (Instance={0}) started successfully", instanceNumber.ToString(), BrandProviderRegistry.Instance().GetProductShortName()), EventLogID.TCM_AEF_SERVICE_STARTED_INFO);
			}

		}
		/// <summary>
		/// Run a loop to serve all pipe communiacation since there is no global REST interface
		/// </summary>
		/// <remarks>Pipe communication is used to allow startup and consistency checking in a sync way in the webservices</remarks>
		private void PipeLoop()
		{
			
			// Runs on its own thread, started by DoStart before the configuration loads, so a
			// controlling process can poll the status while startup is still in progress or has
			// failed.
			_logger.Info(string.Format(@"Instance={0} pipe server is starting ", instanceNumber));

			try
			{
				// Only the account this instance runs under may connect: the master service starts it under its own.
				SecurityIdentifier securityIdentifier = WindowsIdentity.GetCurrent().User;
				// The SID is translated to an account name so the pipe ACL can grant read and
				// write access to this process's own account.
				NTAccount ntAccount = securityIdentifier.Translate(typeof(NTAccount)) as NTAccount;
				_logger.Info(string.Format(@"NTAccount for pipe server is {0} {1}", securityIdentifier.Value, ntAccount.ToString()));
				PipeAccessRule pipeAccessRule = new PipeAccessRule(ntAccount, PipeAccessRights.ReadWrite, AccessControlType.Allow);
				PipeSecurity pipeSecurity = new PipeSecurity();
				pipeSecurity.AddAccessRule(pipeAccessRule);

				// Each instance gets its own pipe name by padding the instance number to four
				// digits, e.g. instance 7 gives the suffix "0007".
				string pipename = "KICPIPE" + instanceNumber.ToString("D4");

				_logger.Info(pipename);
				// One server instance, byte mode, asynchronous, 2048-byte buffers, with the ACL
				// above; a second client cannot connect while this one is served.
				pipeServer = new NamedPipeServerStream(pipename, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 2048, 2048, pipeSecurity);

				_logger.Info(string.Format(@"{1} Importer (Instance={0}) wait for client connection ...", instanceNumber, BrandProviderRegistry.Instance().GetProductShortName()));

				// Blocks the pipe thread until a client connects; only one client is ever served,
				// because the pipe is closed after the loop and not reopened.
				pipeServer.WaitForConnection();
				_logger.Info(string.Format(@"{1} Importer (Instance={0}) client has connected ...", instanceNumber, BrandProviderRegistry.Instance().GetProductShortName()));

				StreamReader reader = new StreamReader(pipeServer);
				// AutoFlush sends each status reply at once instead of leaving it in the writer's
				// buffer.
				StreamWriter writer = new StreamWriter(pipeServer) { AutoFlush = true };

				// The loop continues while this flag is true; stop requests and the idle limit set
				// it to false.
				bool endPipeLoop = true;
				int loopCounter = 0;

				while (endPipeLoop)
				{
					try
					{
						// Each request is one line of serialized XML; a null means nothing was
						// read.
						string message = reader.ReadLine();
						if (message == null)
						{
							// An empty read counts as one idle cycle of at least 500 ms. Debug
							// logging starts after 5 cycles, and after more than 30 consecutive
							// cycles the instance stops itself on the assumption that the
							// controlling process is gone.
							Thread.Sleep(500);

							loopCounter++;
							if (loopCounter > 5)
							{
								_logger.Debug(string.Format(@"Importer (Instance={0}) got no message since {1} cycles. (limit is 30)", instanceNumber, loopCounter));
								if (loopCounter > 30)
								{
									LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format(@"{1} Importer (Instance={0}) got no message from master service since 30 seconds. Exiting.", instanceNumber, BrandProviderRegistry.Instance().GetProductShortName()));
									endPipeLoop = false;
									OnStop();
								}
							}
							continue;
						}

						// Any received line resets the idle count, so a client polling regularly
						// keeps the instance alive.
						loopCounter = 0;

						try
						{
							// A line that fails to deserialize is logged by the inner catch, and
							// the loop keeps reading.
							GARDANIXMessageRequest config = Util.Deserialize<GARDANIXMessageRequest>(message);

							if (config != null)
							{
								switch (config.Message)
								{
									case eGARDANIXMessage.RequestStop:
										endPipeLoop = false;
										// OnStop runs on this pipe thread, so the stop sequence
										// (up to about a minute or more) happens before the pipe
										// is closed.
										OnStop();
										break;
									case eGARDANIXMessage.RequestStatus:
										// The reply carries the current hasStarted value: Starting
										// while DoStart runs, Started on success, or StartupError
										// after any reported failure.
										GARDANIXMessageResponse response = new GARDANIXMessageResponse(
											eGARDANIXMessage.ResponseStatus,
											hasStarted);
										// A trailing newline is added so the client can read the
										// reply with a line-based reader; any other message type
										// gets no reply.
										writer.Write(string.Format("{0}\n", Util.Serialize(response)));
										response = null;
										break;
								}
							}
						}
						catch (Exception ex)
						{
							_logger.Error(ex.Message);
						}
					}
					catch (Exception ex)
					{
						// Read or write errors are logged and the loop retries; after a client
						// disconnect, reads return null and the idle limit ends the loop.
						_logger.Info(ex.Message);
					}
				}
				pipeServer.Close();
			}
			catch (System.Exception ex)
			{
				// Failures while creating the pipe or waiting for a client end the pipe thread
				// only; startup in DoStart continues regardless.
				_logger.Error(ex.Message);
			}
		}

        /// <summary>
        /// Starts the message monitors.
        /// </summary>
        private void DoStart()
		{
			_logger.Info("*******************************************");
			_logger.Info(string.Format("{1} importer is starting ... (Instance={0}", instanceNumber.ToString(), Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetProductShortName()));
			_logger.Info("*******************************************");
			_logger.Debug(Thread.CurrentThread.GetApartmentState().ToString());


			//Start pipe listener thread here first rest of startup in separate thread , after checking config
			//to return starup errors to web interface.
            Thread pipeThread = new Thread(PipeLoop);
			// A slave instance lives as long as this thread; elsewhere it must not block the exit.
			pipeThread.IsBackground = StartupMode != EMode.Instance;
			// The pipe thread is started before any configuration check so that every failure
			// below can be reported through hasStarted.
			pipeThread.Start();


			ConfigInfo configuration;
            IStartupCommand configLoader = new LoadConfigCommand();
            // The command pattern returns success from Execute and the loaded object from
            // GetResult, which is only read after success.
            if (!configLoader.Execute())
            {
                OnStartupError("The connector cannot start because the configuration cannot be loaded.");
                return;
            }
            configuration = (ConfigInfo)configLoader.GetResult();

			
			_logger.Info("Configuration loaded ...");

			// With no connections at all there is nothing to monitor, so startup stops here with
			// an error.
			if (configuration.Connections.Count == 0)
			{
				OnStartupError("There are no connections configured ... ");
				return;               
			}

            // Only instance 0 handles licensing, the lock delete worker and web services; other
            // instances skip this block.
            if (instanceNumber == 0)
            {
                LicensePool.Instance().InitLicense(Environment.MachineName);

                if (!LicensePool.Instance().IsLicenseOk())
                {
                    OnStartupError("The connector cannot start because initializing the license failed.");
                    return;
                }

                // Feature counters are reset here so that LoadConnections can reserve them again
                // from scratch.
                LicensePool.Instance().ResetFeatureLicenses();


                KICEDLicenseInfo[] license = LicensePool.Instance().GetLicenseInfo();

                for (int i = 0; i < license.Length; i++)
                {
                    // Available is maximum minus current, e.g. CountMax 5 and CountCurrent 2 logs
                    // Available:3.
                    _logger.Info(string.Format("License {0}: {1} {2} Maximum:{3} Available:{4}",
                    i + 1, license[i].ID, license[i].Name, license[i].CountMax, (license[i].CountMax - license[i].CountCurrent)));
                }

                if (configuration.LockStoreEnabled)
                {
                    // A single worker serves all connections of the configuration, and only
                    // instance 0 runs it.
                    _lockDeleteWorker = new LockDeleteWorker(configuration);
                    _lockDeleteWorker.Start();
                }
            }

			// The attachment folder is derived from the static instance number, so each instance
			// cleans and uses its own folder.
			Attachment.InstanceId=InstanceNumber;

            // Loader - in und output
			string attachmentFolder = Attachment.GetInstanceFolder();

            // Files left from an earlier run are deleted before any connection starts; a failed
            // delete is only logged.
            DeleteFolder(attachmentFolder);
            
            // End Loader

            if (!LoadConnections(configuration))
            {
                // LoadConnections has already reported the error and set the status, so nothing
                // more is logged here.
                return;
            }

            // Connections exist but none are active, so nothing would be monitored.
            if (_monitors.Count == 0)
            {
				OnStartupError("There are no active connections configured ... ");
				return;
            }

			

			/*
             * If this fails likely the username/password for TWS is wrong
			 */
            ImporterRegistry.SetConfig(configuration);
			
			// Instance() must follow SetConfig, because the pool is built from the configuration
			// set there; IsInitialized then tells whether building succeeded.
			ImporterRegistry r= ImporterRegistry.Instance();
			if (ImporterRegistry.IsInitialized())
			{
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Galtarix Capture Importer pool started ... ");
			}
			else
			{
				OnStartupError("Cannot start service, because there was an error initializing Galtarix Capture Importer Pool.");
                return;
			}
			
            if (instanceNumber == 0)
            {
				// Only creates and configures the host; it is opened after the monitors have
				// started.
				ConfigureWebservices(configuration);
            }
			


			// Marked Started before the VRS setup and destination checks; a failing destination
			// check below turns it back into StartupError.
			hasStarted = eGARDANIXStausMessage.Started;

			try
			{
				if (configuration.VRSMultiThreadingSupport)
				{
					LogRegistry.GetLoggerInstance().LogInfo(GetType(), "VRS Multi Threading Support enabled  ");
					// A nonzero return from the VRS initializer, or an exception from it, is only
					// logged and does not stop the startup.
					int initstatus = Galtarix.PRINOLOR.ImportConnector.Config.VRSProcessor.Initalize();
					if (initstatus != 0)
					{
						LogRegistry.GetLoggerInstance().LogInfo(GetType(), "VRS initalization failed  with error :" + initstatus);
					}
				}
				else
				{
					LogRegistry.GetLoggerInstance().LogInfo(GetType(), "VRS Multi Threading Support disabled  ");
				}

			}
			catch (Exception)
			{
				LogRegistry.GetLoggerInstance().LogError(GetType(), "Failed initializing VRS ");
			}


			//Start all watchers
			foreach (MessageMonitor monitor in _monitors)
			{
				LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Checking destination configurations ...");

				// we wait each retry 200 msec.
				ACMetadataWrapper.SetRetries(4, 200);
				// Check all destinations used by all of the connections for this monitor
				foreach (IMessageProcessor processor in monitor.GetProcessors())
				{
					if (!processor.StartupConfigCheck())
					{
						// Startup stops at the first failing destination; monitors earlier in the
						// list have already been started and keep running.
						OnStartupError(processor.GetLastError());
						return;
					}
				}
				ACMetadataWrapper.SetRetries(10, 500);

				LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Connections loaded and ready to start. Attempting start ...");
				// LoadConnections sets StartupOk to true on every monitor it adds, so every loaded
				// monitor is started here.
				if (monitor.StartupOk)
				{
					monitor.Start();
				}
			}

			if (instanceNumber == 0 && webServiceHost!=null)
			{
				try
				{
					// The web service opens only after the monitors have started, so requests
					// reach an importer that is running.
					webServiceHost.Open();
					LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), string.Format("Webservices on {0} has been started", webServiceAddress), EventLogID.TCM_AEF_WEBSERVICE_STARTED_INFO);
				}
				catch (System.Exception ex)
				{
					LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("Could not start webservices on {1}. The error is {0}", ex.Message, webServiceAddress), EventLogID.TCM_AEF_CANNOT_START_WEBSERVICES_ERROR);
					// Nulling the host makes OnStop skip closing a host that never opened.
					webServiceHost = null;
				}	
			}
			// Clears the stored last error (code 0, empty text) once startup has gone all the way
			// through.
			BrandProviderRegistry.Instance().SetLastError(0 , "");
        }

        private void ConfigureWebservices(ConfigInfo configuration)
        {

            webServiceAddress = string.Format("{2}://{0}:{1}/{3}",
            Dns.GetHostName(), configuration.WebservicesConfiguration.Port,
                    configuration.WebservicesConfiguration.UseSSL ? "https" : "http",
                    Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetWebserviceName()
            );
            Uri baseAddress = new Uri(webServiceAddress);

            // The host and base address are created outside the try, so an invalid address or
            // service type is thrown to the caller instead of being logged here.
            webServiceHost = new ServiceHost(typeof(KcPluginWSServer), baseAddress);
            
            try
            {
                _logger.Info("starting webservice...");
                BasicHttpBinding httpBinding = new BasicHttpBinding();
                httpBinding.Namespace = "http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments";

                if (configuration.WebservicesConfiguration.UseSSL)
                {
                    // The thumbprint is stripped of non-printable characters, such as hidden
                    // characters copied with it, before the certificate lookup.
                    string thumbPrint = HttpApi.RemoveNonPrintableCharacters(configuration.WebservicesConfiguration.ThumbPrint);

                    httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                    httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                    // Transport security uses a server certificate from the LocalMachine "My"
                    // store, found by thumbprint; clients send no credentials.
                    webServiceHost.Credentials.ServiceCertificate.SetCertificate(
                        StoreLocation.LocalMachine,
                    StoreName.My,
                    X509FindType.FindByThumbprint,
                    thumbPrint);
                }


                // An empty relative address puts the endpoint directly at the base address.
                webServiceHost.AddServiceEndpoint(typeof(importPortType), httpBinding, "");

                foreach (ServiceEndpoint se in webServiceHost.Description.Endpoints)
                {
                    // Every endpoint gets the FlatWsdl behavior; it is added after the endpoint
                    // exists so the loop finds it.
                    se.Behaviors.Add(new FlatWsdl());
                }

                var smb = new ServiceMetadataBehavior();
                // ServiceHost adds a ServiceDebugBehavior by default, so Find returns it here;
                // exception details are kept out of faults sent to clients.
                webServiceHost.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = false;
                if (configuration.WebservicesConfiguration.UseSSL)
                {
                    
                    // Metadata is published over the same scheme as the service: HTTPS GET with
                    // SSL, plain HTTP GET without.
                    smb.HttpsGetEnabled = true;
                    smb.HttpGetEnabled = false;
                }
                else
                {
                    smb.HttpGetEnabled = true;
                }
                webServiceHost.Description.Behaviors.Add(smb);

            }
            catch (System.Exception ex)
            {
                // Any setup error leaves the web service unhosted but does not fail the startup.
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("Could not start webservices on {1}. The error is {0}", ex.Message, webServiceAddress), EventLogID.TCM_AEF_CANNOT_START_WEBSERVICES_ERROR);
                webServiceHost = null;
            }
        }
        
        private bool LoadConnections(ConfigInfo configuration)
        {
            // Counts examined connections, active or not, against the limit of 20.
            int count = 0;
            

            //
            // Commit licence used before InitMessageProviderCommand is executed
            //
            
            if (instanceNumber == 0)
            {
                // Licenses are reserved for every configured connection, active or not, keyed by
                // the connection's TwsUrl.
                foreach (ConnectionConfig connConfig in configuration.Connections)
                {
                    // Reset the count for all connections
                    foreach (eKICEDFeatures lic in connConfig.LiceneNeeded())
                    {
                        LicensePool.Instance().ReserveFeatureLicense(connConfig.TwsUrl, lic);
                    }
                }

                // Handle Destination VRS Processing
                foreach (DestinationConfig destConfig in configuration.Destinations)
                {
                    // One VRS license covers every destination, so the loop stops at the first
                    // destination with VRS processing.
                    if (destConfig.VrsProcessing != eVRSProcessing.None)
                    {
                        LicensePool.Instance().ReserveFeatureLicense("http://localhost", eKICEDFeatures.VRS);
                        break;
                    }
                }

                // The reservations are committed before any message provider is created.
                LicensePool.Instance().CommitFeatureLicenses();
            }

            foreach (ConnectionConfig connConfig in configuration.Connections)
            {
                // At most 20 connections are examined. Example: with 25 configured, only the first
                // 20 are looked at, and inactive ones among them still count toward the limit.
                if (count == 20)
                {
                    _logger.Warn("Cannot start more connections because the maximum number of connections has been reached.");
                    break;
                }

                if (connConfig.IsActive)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Loading connection configuration {0}", connConfig.ConnectionName);
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Connection URL {0}", connConfig.TwsUrl);

                    IMessageProvider source = null;

                    // Each active connection gets its own message provider for this instance
                    // number.
                    IStartupCommand messageProviderCommand = new InitMessageProviderCommand(configuration, connConfig, this.instanceNumber);
                    if (messageProviderCommand.Execute())
                    {
                        source = (IMessageProvider)messageProviderCommand.GetResult();

                        LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Connection {0} loaded ...", connConfig.ConnectionName);
                    }
                    else
                    {
                        int code;
                        string errmsg;
                        // The brand's last error adds detail to the message only when its code is
                        // nonzero; otherwise only the generic connection failure is reported.
                        BrandProviderRegistry.Instance().GetLastError(out code, out errmsg);
                        string displayErrormessage = string.Format("Connection {0} failed to start.", connConfig.ConnectionName);
                        if (code != 0)
                        {
                            displayErrormessage += errmsg;
                        }
                        OnStartupError(displayErrormessage);

                        // One failing connection stops all of startup; monitors already added stay
                        // in the list.
                        return false;
                    }

                    // Get message processors for every connection, the processor poolk have been initialized before once. (global) 
                    if (!CreateProcessorPool(configuration, connConfig, out processorPool))
                    {
                        // Logging is done in the CreateMessageProcessor class
                        return false;
                    }

                    // The pool written into the processorPool field is a new list for each
                    // connection, so each monitor holds its own processors.
                    MessageMonitor monitor = new MessageMonitor(connConfig, configuration.Destinations, source, processorPool, instanceNumber);
                    monitor.StartupOk = true;
                    // The list is locked because OnStop and TCSRV may read the same list from
                    // other threads.
                    lock (_monitors)
                    {
                        _monitors.Add(monitor);
                    }
                }
                else
                {
                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Connection {0} not active. Skipping ...", connConfig.ConnectionName);
                }

                count++;
                // Each thread should have its own message source object
            }
            return true;
        }

        /// <summary>
        /// This method not only creates a pool of message processors per connection configuration
        /// but also checks if the pool already is present a threading model that suits multiple processors
        /// on a single thread best was used.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="connectorConfig">The connector configuration.</param>
        /// <param name="processorPool">The processor pool.</param>
        /// <returns></returns>
        private bool CreateProcessorPool(ConfigInfo configuration, ConnectionConfig connectorConfig, out List<IMessageProcessor> processorPool)
        {
            // Builds one processor per distinct destination id. Example: mappings to 3, 5, 3 and
            // default destination 5 produce processors for 3 and 5 only.
            processorPool = new List<IMessageProcessor>();

            // First create all processors used in different mappings
            foreach (ConnectionConfig.ConnectionDestinationMapping mapping in connectorConfig.DesinationMappings)
            {
                // The existence check keeps a destination shared by several mappings from getting
                // a second processor.
                if (!ExistsProcessor(processorPool, mapping.DestinationId))
                {
                    IMessageProcessor proc;

                    if (!CreateProcessor(configuration, connectorConfig, mapping.DestinationId, out proc))
                    {
                        OnStartupError("Could not load one or more destinations.");
                        return false;
                    }
                    processorPool.Add(proc);
                }
            }

            // And finally also create one for default destination.
            if (!ExistsProcessor(processorPool, connectorConfig.DefaultDestination.DestinationId))
            {
                IMessageProcessor defproc;
                if (!CreateProcessor(configuration, connectorConfig, connectorConfig.DefaultDestination.DestinationId,out defproc))
                {
                    OnStartupError("Could not load default destination for connection:" + connectorConfig.ConnectionName);
                    return false;
                }

                processorPool.Add(defproc);
            }
            return true;
        }

        /// <summary>
        /// Check if a processor for a certain destination id already exists. 
        /// </summary>
        /// <param name="procList">The proc list.</param>
        /// <param name="procId">The proc id.</param>
        /// <returns></returns>
        private bool ExistsProcessor(List<IMessageProcessor> procList, int procId)
        {
            // Linear search comparing each processor's destination config Id; pools are one per
            // connection and hold only a few entries.
            foreach (IMessageProcessor p in procList)
            {
                if (p.GetConfig().Id == procId)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CreateProcessor(ConfigInfo configuration, ConnectionConfig connectorConfig, int destinationId, out IMessageProcessor proc)
        {
            // A destination id with no matching entry is logged here; CreateProcessorPool then
            // reports the startup error.
            DestinationConfig destConfig = configuration.GetDestination(destinationId);
            IMessageQueue messageQueue = default(IMessageQueue);
            IBatchNameFormatter batchFormatter = default(IBatchNameFormatter);
            IDocumentScript2 documentScript = default(IDocumentScript2);
            IReRouteScript reRouteScript = default(IReRouteScript);
            proc = null;
            if (destConfig == null)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("{0} -  Cannot find destination information for destination {1}. The connection cannot be started.", connectorConfig.ConnectionName, destinationId.ToString()), EventLogID.TCM_AEF_KC_PLUGIN_GENERAL_WARNING);
                return false;
            }

            // The parts are built in order: message queue, batch name formatter, document script,
            // reroute script. The first failure reports a startup error and returns false with
            // proc still null.
            IStartupCommand messageQueueCommand = new InitMessageQueueCommand(destConfig);
            if (messageQueueCommand.Execute())
            {
                messageQueue = (IMessageQueue)messageQueueCommand.GetResult();
            }
            else
            {
                OnStartupError("Cannot initialize destination because a message queue failed to intialize.");
                return false;
            }

            //
            // On creating Batch Formatter
            //
            batchFormatter = null;
            IStartupCommand batchFormatterCommand = new InitBatchNameFormatter(destConfig);
            if (batchFormatterCommand.Execute())
            {
                batchFormatter = (IBatchNameFormatter)batchFormatterCommand.GetResult();
            }
            else
            {
                OnStartupError("Cannot initialize destination because the batch naming script failed to load.");
                return false;
            }

            //
            // On creating Document Formatter
            //
            IStartupCommand documentScriptCommand = new InitDocumentScript(destConfig);
            documentScript = null;
            if (documentScriptCommand.Execute())
            {
                documentScript = (IDocumentScript2)documentScriptCommand.GetResult();
            }
            else
            {
                OnStartupError("Cannot initialize destination because the document script failed to load.");
                return false;
            }

            //
            // On creating ReRoute formatter
            //
            
            if (destConfig.EnableEdiToXML)
            {
                // With EDI to XML enabled, the reroute script path is forced to
                // script\EDIReRouteScriptFile.cs under the assembly folder.
                string execpath = GetExecPath();

                string ediscriptpath = System.Environment.CurrentDirectory;
                ediscriptpath=System.IO.Path.Combine(execpath,"script", "EDIReRouteScriptFile.cs");
                // This writes into the shared DestinationConfig, so every connection that later
                // uses the same destination also gets this script path.
                destConfig.reRouteScriptPath = ediscriptpath;
                LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), string.Format("EDI to XML is enabled, using the default edi script path:{0}", ediscriptpath ));



            }
            IStartupCommand reRouteScriptCommand = new InitReRouteScript(destConfig);
            if (reRouteScriptCommand.Execute())
            {
                reRouteScript = (IReRouteScript)reRouteScriptCommand.GetResult();
            }
            else
            {
                OnStartupError("Cannot initialize destination because the ReRoute script failed to load.");
                return false;
            }
           
            
			// Construction happens only after all four parts have loaded, so a returned processor
			// always has its queue, formatter and scripts.
			proc = new GaltarixCaptureMessageProcessor(connectorConfig, destConfig, documentScript, reRouteScript, batchFormatter, messageQueue);
			
            return true;
        }
       

        /// <summary>
        /// When implemented in a derived class, executes when a Stop command is sent to the service by the Service Control Manager (SCM).
        /// Specifies actions to take when a service stops running.
        /// </summary>
        protected override void OnStop()
        {
            // Temporary script files are removed before the monitors stop.
            DeleteTempFiles();
			
			_logger.Info("*******************************************");
            _logger.Info("Service stopping ...");
			_logger.Info("*******************************************");

			// 3 secs , 60 secs, then repeated short waits of 50 msec plus 1 second each
			int phase = 0;
			// Phases are numbered from 0, so at most 60 stop cycles run: one 3 s wait, one 60 s
			// wait, then up to 58 kill attempts.
			int maxCycles = 60;


			bool allWorkersStop = true;
			// If anything crashed during startup _monitors.count can be 0 in this case continue.

			// No null pointer possible bevor startup pointer is always initialized on start of the service.
			if (StartupMode == EMode.Service)
            {
				// Asks the SCM for 120 seconds more, because the stop phases can take more than a
				// minute.
				RequestAdditionalTime(SERVICE_START_STOP_TIMEOUT * 1000);
            }

				do
				{
					int timetowait;
					bool doKill;
					switch (phase)
					{
						// Phase 0 lets monitors finish within 3 s, phase 1 within 60 s. Every
						// later phase sleeps 1 s and then forces a kill with a 50 ms wait.
						case 0:
                            doKill = false;
							timetowait = 3000;
							break;
						case 1:
                            doKill = false;
							timetowait = 60000;
							break;
						default:
                            doKill = true;
							timetowait = 50;
							Thread.Sleep(1000);
							break;
					}

					_logger.Info(string.Format("Stop cycle {0}", phase));
					allWorkersStop = true;
					// The list is locked for the whole pass so that no monitor is added while it
					// is being walked.
					lock (_monitors)
					foreach (MessageMonitor monitor in _monitors)
					{
						string con = string.Empty; ;
						try
						{
							// collect the name of the connection
							con = monitor.GetConnectionConfig().ConnectionName;
							// The connection name is passed in so each monitor's stop logging
							// names its connection.
							if (!monitor.Stop(doKill, timetowait, con))
							{
								allWorkersStop = false;
							}


						}
						catch (Exception ex)
						{
							// An exception from one monitor is logged and does not clear
							// allWorkersStop, so that monitor counts as stopped and the others are
							// still processed.
							_logger.Error(string.Format("MessageMonitor {0} threw exception during stopping ...  ", con), ex);
						}
					}
					phase++;
				}
				while (!allWorkersStop && phase < maxCycles);

				if (!allWorkersStop)
				{
					_logger.Error("At least one MessageMonitor did not stopped within timeout");
				}
			// The importer pool is destroyed after the monitors stop, so no worker is still using
			// it.
			ImporterRegistry.DestroyPool();

            if (BrandProviderRegistry.IsPRINOLOR)
            {
                // Setting _stopping ends the polling loop in Run, which only this brand uses.
                this._stopping = true;
            }

			if (webServiceHost!=null)
			{
				_logger.Info("closing webservices ...");
				try
				{
					// Closed after the monitors stop, so no web request arrives while the importer
					// is shutting down.
					webServiceHost.Close();
					LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), "Webservices has been closed.", EventLogID.TCM_AEF_WEBSERVICE_STOPPED_INFO);
				}
				catch (System.Exception ex)
				{
					LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("Could not close webservices on {1}. The error is {0}", ex.Message, webServiceAddress), EventLogID.TCM_AEF_CANNOT_STOP_WEBSERVICES_ERROR);
				}
			
			}

            if ( !BrandProviderRegistry.IsPRINOLOR )
            {
                // The license provider type depends on the brand; the cast gives null for the
                // other provider type, and then nothing is disposed.
                KICEDLicenseProvider provider = LicensePool.Instance() as KICEDLicenseProvider;
                if (provider != null)
                {
                    provider.Dispose();
                }
             
            }
            else
            {
                TWSLicenseProvider provider = LicensePool.Instance() as TWSLicenseProvider;
                if (provider != null)
                {
                    provider.Dispose();
                }
            }

			_logger.Info("*******************************************");
          	LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), string.Format("{1} Importer (Instance={0}) stopped successfully", instanceNumber, BrandProviderRegistry.Instance().GetProductShortName()), EventLogID.TCM_AEF_SERVICE_STOPPED_INFO);
 			_logger.Info("*******************************************");
        }
        /// <summary>
        /// Gets the exec path.
        /// </summary>
        /// <returns></returns>
        public static string GetExecPath()
        {
            // CodeBase is a file URI, so it has to be turned back into a plain directory path.
            var asmCodeBase =System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            
            // GetDirectoryName keeps the URI's "file:\" prefix, which is six characters, so
            // removing them leaves a plain path, e.g. "file:\C:\dir" becomes "C:\dir".
            return System.IO.Path.GetDirectoryName(asmCodeBase).Substring(6);                        
        }
        /// <summary>
        /// Clean up the temporary file folder
        /// </summary>
        /// <param name="folder">Folder to cleanup</param>
		private void DeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                _logger.Info("Deleting temporary  reference files from.." + folder);
                try
                {
                    // Deletes the folder and everything in it; a locked file aborts the delete,
                    // and the failure is only logged.
                    Directory.Delete(folder, true);
                    _logger.Info("Temporary reference files deleted.");
                }
                catch (Exception ex)
                {
                    _logger.Error("Unable to delete temporary reference files.", ex);
                }
            }
        }

		public void DeleteTempFiles()
		{
			// The folder is a Script directory under the TEMP environment variable, where
			// temporary script files are kept.
			string scriptingFolder =System.IO.Path.Combine(Environment.GetEnvironmentVariable("TEMP"), @"GARDANIX\Script");
			if (Directory.Exists(scriptingFolder))
			{
				LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), "Deleting scripting temporary files at start from.." + scriptingFolder);
				try
				{
					string[] TmpFiles = Directory.GetFiles(scriptingFolder);

            
					// Recursive delete of the whole folder; a failure is logged at info level and
					// does not stop the service.
					Directory.Delete(scriptingFolder, true);
					LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), "Scripting temporary files deleted at start.");
				}
				catch (Exception)
				{
					LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), "Unable to delete all scripting temporary files at start.");
				}
			}
		}


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// AutoLog false stops ServiceBase from writing its own start and stop event log entries,
        /// so only the connector's own EventLogID messages appear.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoLog = false;
            this.ServiceName = "GARDANIX-ED-KCPlugIn";
        }
    }
}
