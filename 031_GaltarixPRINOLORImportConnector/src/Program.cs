/*
 * Main chooses a run mode from the first argument, ignoring case: TCSRV and DEBUG run in the
 * foreground with console setup, SLAVE starts a single connector instance, and anything else,
 * including no arguments, runs as a Windows service. Before that, every argument is scanned for an
 * "instance=N" value that SLAVE and TCSRV use. Every mode calls InitConfiguration first, so the
 * log path it may set is in place before any ConfigureLogger call reads the log paths. Any
 * exception escaping a mode ends Main after its message is logged.
 */
using System;
using System.ServiceProcess;
using Galtarix.Prinolor.CalreMex.Service;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Startup.Commands;
using Galtarix.Common.DORVOLINLog;
using System.Management;
using System.Security.Principal;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

namespace Galtarix.PRINOLOR.ImportConnector
{
	internal static class Program
	{

		#region native definitions

		private const int STD_OUTPUT_HANDLE = -11;
		// 437 = standard MS-DOS text
		private const int MY_CODE_PAGE = 437;
		[DllImport("VRScmd5.dll", PreserveSig = true,
			CallingConvention = CallingConvention.Winapi)]
		public static extern int initcmd2([MarshalAs(UnmanagedType.LPStr)] String serverID, [MarshalAs(UnmanagedType.LPStr)] String inits);

		#endregion

		[DllImport("kernel32.dll",
			EntryPoint = "GetStdHandle",
			CharSet = CharSet.Auto,
			SetLastError = true,
			CallingConvention = CallingConvention.StdCall)]
		private static extern IntPtr GetStdHandle(int nStdHandle);

		[DllImport("kernel32.dll",
			EntryPoint = "AllocConsole",
			CharSet = CharSet.Auto,
			SetLastError = true,
			CallingConvention = CallingConvention.StdCall)]
		private static extern int AllocConsole();

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			int instanceID = 0;

			// get instance ID ...
			try
			{
				if (null != args && 0 < args.Length)
				{
					foreach (string sArg in args)
					{
						// The prefix check ignores case, so "Instance=7" gives 7. The loop stops
						// at the first matching argument even if its number fails to parse, and in
						// that case instanceID stays 0.
						if (sArg.ToLower().StartsWith("instance="))
						{
							int nValue = -1;
							if (int.TryParse(sArg.Substring("instance=".Length), out nValue))
							{
								instanceID = nValue;
							}
							break;
						}
					}
				}

				int exitCode = 0;
				// check if we are in debug mode, running as console app including TCM Config Server (TCSRV)
				#region TCSRV
				if (null != args && 0 < args.Length && "TCSRV" == args[0].ToUpper())
				{

					BrandProviderRegistry.IsPRINOLOR = true;
					InitConfiguration();
					string instanceName = "CaptureConnector";
					int nMasterId = 0;
					if (1 < args.Length)
					{
						int length = args[1].Length;
						// Only the last character of the second argument is parsed, so
						// "Connector3" gives 3 and "Connector12" gives 2. A non-digit gives 0, an
						// empty argument makes Substring throw, and either result replaces any
						// "instance=" value.
						int.TryParse(args[1].Substring(length - 1), out nMasterId);
						instanceID = nMasterId;
					}
					// The TCSRV log file gets a numbered suffix such as "-0003" rather than
					// "-Master".
					ConfigureLogger(nMasterId);
					InitConsole();
					InitConsoleAppender();
					
					AEFImportConnector worker = new AEFImportConnector(instanceID);
					worker.StartupMode = AEFImportConnector.EMode.TCSRV;

					if (1 < args.Length)
					{
						worker.InstanceName = args[1];
					}
					else
					{
						worker.InstanceName = instanceName;
					}

					// Runs on the calling thread, so Main does not return until the worker
					// finishes.
					worker.Run();
				}
				#endregion
				#region DEBUG
				else if (null != args && 0 < args.Length && "DEBUG" == args[0].ToUpper())
				{
					InitConfiguration();
					ConfigureLogger(-1);
					InitConsole();
					InitConsoleAppender();

					GARDANIXService service = new GARDANIXService();

					service.StartDebug();

					if (0 == service.InstanceCount)
					{
						LogRegistry.GetLoggerInstance().LogError(typeof(Program), "The are no active instances running");
					}

					ConsoleKeyInfo key = new ConsoleKeyInfo();
					
					// Only a lowercase 's' ends the wait; other keys, including 'S', are read and
					// ignored.
					do
					{
						key = Console.ReadKey();
					}
					while (key.KeyChar != 's');

					service.StopDebug();

				}
				#endregion
				#region INSTANCE
				else if (null != args && 0 < args.Length && "SLAVE" == args[0].ToUpper())
				{
					// SLAVE has no number of its own and uses the "instance=" value, which
					// defaults to 0.
					InitConfiguration();
					// init instance
					InitInstance(instanceID);
				}
				#endregion
				#region MASTER
				else
				{
					InitConfiguration();
					ConfigureLogger(-1);

					ServiceBase[] ServicesToRun;
					ServicesToRun = new ServiceBase[] 
					{ 
						new GARDANIXService()
					};
					// Blocks until the service stops, which is why ExitCode is only read
					// afterwards.
					ServiceBase.Run(ServicesToRun);

					exitCode = ServicesToRun[0].ExitCode;

					LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), string.Format("The service exit code is {0}", exitCode));
				}
				#endregion

			}
			catch (Exception exc)
			{
				// Only the exception message is logged, not its stack trace.
				LogRegistry.GetLoggerInstanceEx().LogError(typeof(Program), exc.Message, EventLogID.TCM_AEF_KC_PLUGIN_EXCEPTION);
			}
		}

		private static void InitConfiguration()
		{
			IStartupCommand loadConfigCommand = new LoadConfigCommand();
			Galtarix.PRINOLOR.ImportConnector.Config.ConfigInfo configInfo = null;
			// If loading fails, an exception is thrown here; Main's catch logs that.
			if (loadConfigCommand.Execute())
			{
				configInfo = (Galtarix.PRINOLOR.ImportConnector.Config.ConfigInfo)loadConfigCommand.GetResult();
			}
			else
			{
				// A failed load stops Main here, before any logger is configured for the chosen
				// mode.
				throw new InvalidOperationException("The configuration could not be loaded.");
			}
			if (!string.IsNullOrEmpty(configInfo.CustomLogFilePath))
			{
				BrandProviderRegistry.Instance().SetCustomLogFilePath(configInfo.CustomLogFilePath);
			}
		}

		private static void InitConsole()
		{
		}

		private static void InitConsoleAppender()
		{
		}

		private static void InitInstance(int instance)
		{
			// init logger
			ConfigureLogger(instance);
			// init console
			InitConsole();
			InitConsoleAppender();

			LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), "starting Galtarix Import Connector process... ");
			LogRegistry.GetLoggerInstance().LogInfo(typeof(Program), String.Format("user for the process is {0}", WindowsIdentity.GetCurrent().Name));

			AEFImportConnector worker = new AEFImportConnector(instance);
			worker.StartupMode = AEFImportConnector.EMode.Instance;
			worker.StartInstance();
		}

		/// <summary>
		/// -1 marks the master process. Any other id is zero-padded to four digits, so
		/// "C:\logs\connector.log" with id 5 becomes "C:\logs\connector-0005.log".
		/// </summary>
		private static void ConfigureLogger(int instanceid)
		{
			Logger.SetLogConfigaration(BrandProviderRegistry.Instance().GetLoggerFilePath());
			string sysLogFile = BrandProviderRegistry.Instance().GetLogFilePath();
			if (-1 == instanceid)
			{
				// master
				Logger.GetLoggerInstance(typeof(Program)).sLogFile = Path.Combine(Path.GetDirectoryName(sysLogFile), Path.GetFileNameWithoutExtension(sysLogFile) + "-Master" + Path.GetExtension(sysLogFile));
			}
			else
			{
				// instance
				Logger.GetLoggerInstance(typeof(Program)).sLogFile = Path.Combine(Path.GetDirectoryName(sysLogFile), Path.GetFileNameWithoutExtension(sysLogFile) + "-" + instanceid.ToString("D4") + Path.GetExtension(sysLogFile));
			}

			Logger.GetLoggerInstance(typeof(Program)).sListenerName = "Program";
		}




	}
}
