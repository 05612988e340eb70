/*
 * Publishes live status for a set of message monitors through a TCIPC Status object, from the
 * background thread that MonitorBase.Start creates. Roughly every three seconds, Run writes four
 * text entries for each monitor, keyed by its connection name. The loop ends once the Status
 * object reports Shutdown, after which ShutdownRequest is set so that other code polling it can
 * begin shutting down. SetReady may be called from another thread to change the published status
 * to Ready.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Galtarix.Common.DORVOLINLog;
using TCIPC;

namespace Galtarix.PRINOLOR.ImportConnector
{
    class TCSRV : MonitorBase
    {
        /// <summary>
        /// The caller owns this list, and Run iterates it on every pass.
        /// </summary>
        private List<MessageMonitor> _monitors;
        private Status tcIPCStatus = new StatusClass();
        private string channel;
        private Information tcIPCInformation;

        public TCSRV(List<MessageMonitor> monitors, string channel)
			: base(Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(TCSRV)))
        {
            _monitors = monitors;
            this.channel = channel;
        }

		public bool ShutdownRequest { get; set; }

		public void SetReady()
		{
			_logger.Debug("Setting status Ready ...");
            tcIPCStatus.SetStatus("Ready", 0, null, null);
		}

        protected override void Run()
        {
            _logger.Debug("Starting TCIPC ...");

            tcIPCStatus.Channel = channel;
            tcIPCStatus.Description = "Initializing connections ...";
            tcIPCStatus.Active = true;
            // Info is read once, after the channel is set and the status is marked active, and
            // later passes write their entries into that same object.
            tcIPCInformation = tcIPCStatus.Info;

            while (true)
            {
                // Shutdown is checked once per pass, so noticing it can take up to about one sleep
                // period plus the time to build the entries.
                if (tcIPCStatus.Shutdown)
                {
                    break;
                }

                if (null != _monitors)
                {

                    _logger.Debug("Setting statuses ...");
                    // iterate through all monitors wich exist
                    foreach (MessageMonitor monitor in _monitors)
                    {
                        // Keys and values are both prefixed with the connection name, so two
                        // monitors sharing a name overwrite each other's entries.
                        var conName = monitor.GetConnectionConfig().ConnectionName;

                        string sCurrentActivity = conName + " " + GetCurrentActivity(monitor);
                        string sQueued = conName + " " + GetQueued(monitor);
                        string sStatus = conName + " " + GetStatus(monitor);
                        string sMessages = conName + " " + GetMessageInfo(monitor);
                        // The suffix fixes each entry's slot: _0 status, _1 activity, _2 queue, _3
                        // counts. For example, "Inbox_0" gets "Inbox Status: OK".
                        tcIPCInformation[conName + "_0", null] = sStatus;
                        tcIPCInformation[conName + "_1", null] = sCurrentActivity;
                        tcIPCInformation[conName + "_2", null] = sQueued;
                        tcIPCInformation[conName + "_3", null] = sMessages;
                    }

                    Thread.Sleep(3000);
                }
            }

            tcIPCStatus.Description = "Shutting down ... processing queued messages ...";

            _logger.Debug("Shutdown requested from TCSRV");
            // This is set only after the loop exits, as the last step before the thread ends.
            ShutdownRequest = true;
        }

        private string GetMessageInfo(MessageMonitor m)
        {
            // Produces, for example, "Processed/Delayed/Rejected: 10/2/1".
            return String.Format("Processed/Delayed/Rejected: {0}/{1}/{2}", m.GetNumberOfProcessedMessages(), m.GetNumberOfDelayedMessages(), m.GetNumberOfRejectedMessages());
        }

        private string GetStatus(MessageMonitor m)
        {
            // The checks run in priority order and the first match wins: startup failure, then
            // provider error, then processor error, then not running. A monitor with both a
            // provider and a processor error shows only the provider error.
            string sStat = "Status: OK";

            if (!m.StartupOk)
            {
                sStat = "Error: Errors occured during connection startup. Check log files ...";
            }
            else if (!String.IsNullOrEmpty(m.GetLastProviderSystemError()))
            {
                sStat = "Error: " + m.GetLastProviderSystemError();
            }
            else if (!String.IsNullOrEmpty(m.GetLastProcessorSystemError()))
            {
                sStat = "Error: " + m.GetLastProcessorSystemError();
            }
            else if (!m.IsRunning)
            {
                sStat = "Status: Connection not running.";
            }

            return sStat;
        }

        private string GetQueued(MessageMonitor m)
        {
            return String.Format("Currently queued for batch creation {0}", m.GetNumberOfMessagesInQueue());
        }

        private string GetCurrentActivity(MessageMonitor m)
        {
            switch (m.GetCurrentAction())
            {
                case CurrentAction.NotInOperatingTime:
                    return "Not in operating time ...";
                case CurrentAction.Polling:
                    return "Polling ...";
                case CurrentAction.Processing:
                    return String.Format("Processing messages ... ");
                case CurrentAction.Stopping:
                    return "Stopping connection ...";
                case CurrentAction.Idle:
                // Idle and any action value not listed here both report "Not working".
                default:
                    return "Not working";
            }
        }
    }

}
