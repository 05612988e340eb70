using System;
using System.Threading;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector
{
	/// <summary>
	/// Base for background monitors: Start runs the subclass's Run on one worker thread, and Stop
	/// sets _stopSignal, may interrupt a sleep, then joins with a timeout.
	/// </summary>
	internal abstract class MonitorBase
	{
		#region protected vars

		protected Thread _workerThread;
		protected Logger _logger;
		protected bool _stopSignal;
		protected bool _stopSignalWithRetries;
		protected Config.ConnectionConfig _connectionConfig;

		protected DateTime _lastRecoveryRetry = DateTime.MinValue;
		protected DateTime _lastConfirmRetry = DateTime.MinValue;
		protected int _recoveryInterval = 300;
		protected int _confirmRetryInterval = 300;
		protected bool _isRunning;

		#endregion

		#region construction / initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="MonitorBase"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		protected MonitorBase(Logger logger)
		{
			_logger = logger;
			_isRunning = false;
		}

		protected abstract void Run();

		#endregion

		#region methods

		/// <summary>
		/// Gets a value indicating whether this instance is running.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is running; otherwise, <c>false</c>.
		/// </value>
		public bool IsRunning
		{
			get { return _isRunning; }
		}

		/// <summary>
		/// My sleeps the specified i seconds.
		/// </summary>
		/// <param name="iSeconds">The i seconds.</param>
		public  void MySleep(int iSeconds)
		{
			// Sleeps in one-second slices and checks _stopSignal before each, so a stop is seen
			// within about a second; zero or a negative count returns at once.
			for (int i = 0; i < iSeconds; ++i)
			{
				if (_stopSignal)
				{
					return;
				}
				else
				{
					try
					{
						Thread.Sleep(1000);
					}
					catch (ThreadInterruptedException)
					{
						break;
					}
				}
			}	// for
		}

		/// <summary>
		/// Gets the connection config.
		/// </summary>
		/// <returns></returns>
		public ConnectionConfig GetConnectionConfig()
		{
			return _connectionConfig;
		}

		public virtual void Start()
		{
			LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "Start");

			// A monitor can be started only once while its thread reference is held; Stop clears
			// it only after a successful join.
			if (null != _workerThread)
			{
				throw new InvalidOperationException("The monitor is already started.");
			}

			_workerThread = new Thread(new ThreadStart(Run));
			// Background thread, so a worker that is still running does not keep the process alive
			// at exit.
			_workerThread.IsBackground = true;
			_workerThread.Start();

			LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "Start");
		}


		/// <summary>
		/// Stops the specified b_with_interrupt.
		/// </summary>
		/// <param name="b_with_interrupt">if set to <c>true</c> [b_with_interrupt].</param>
		/// <param name="time_out">The time_out.</param>
		/// <param name="sMonName"></param>
		/// <returns></returns>
		public bool Stop(bool b_with_interrupt, int time_out, string sMonName)
		{
			bool b_rslt = true;

			// on debug level print full data
			LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), string.Format("Stop '{0}'", sMonName));

			if (null != _workerThread)
			{
				LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Stopping Monitor ...");

				// Set before any interrupt, so a worker woken from MySleep sees the flag and does
				// not sleep again.
				_stopSignal = true;

				LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Worker thread state={0}", _workerThread.ThreadState.ToString());


				// Interrupts only a thread that is currently blocked; an interrupt sent to a
				// running thread would fire at its next blocking call.
				if (b_with_interrupt && null != _workerThread && (int)(_workerThread.ThreadState & ThreadState.WaitSleepJoin) > 0)
				{
					LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Worker thread sleeping. Interrupting sleep.");
					_workerThread.Interrupt();
				}

				try
				{
					if (null != _workerThread)
					{
						LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Synchronizing worker thread ...");

						// check if thread could be synchronized
						if (_workerThread.Join(time_out))
						{
							LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Worker thread synchronized ...");

							_workerThread = null;

						}
						else
						{
							LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Worker thread still running ...");
							b_rslt = false;
						}

					}
				}
				catch (Exception e)
				{
					LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not synchronize worker thread () ...", e);

					// if no monitor seems to be running then we set this to true ...
					b_rslt = !this.IsRunning;
				}

				if (b_rslt)
				{
					LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), string.Format("Monitor '{0}' stopped.", sMonName));
				}
				else
				{
					LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), string.Format("Monitor '{0}' still running ...", sMonName));
				}
			}
			else
			{
				LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Monitor not started ... skipping stop ...");

			}

			return b_rslt;
		}
		#endregion
	}

}
