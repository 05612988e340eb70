/*
 * Shared base for the service controllers: it finds a Windows service by name, maps its state to
 * the connector's ServiceStatus, and starts or stops it through NET START/STOP. NET runs with the
 * runas verb when the user is not an administrator. Derived classes supply the service name and
 * the owner form's callbacks. StartService and StopService pause the status timer and show a wait
 * message and cursor, restoring all three in a finally block. The ServiceController found is
 * cached in _controller and refreshed on later lookups.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    internal class ServiceControllerBase
    {
        /// <summary>
        /// Filled by the first successful GetServiceController call; it stays null while the
        /// service is not found, so later calls search again.
        /// </summary>
        protected ServiceController _controller;

        /// <summary>
        /// Callbacks from the owning form: the timer handlers pause and resume its status timer,
        /// and the check-status handler is invoked on every poll while waiting.
        /// </summary>
        protected StopTimerHandler _stopTimerCallback;
        protected StartTimerHandler _startTimerCallback;
        protected CheckStatusHandler _checkStatusCallback;
        protected Form _ownerForm;
        private string _serviceName = string.Empty;
        /// <summary>
        /// In seconds; new TimeSpan(0, 0, 120) gives the two-minute limit used by the waits and
        /// quoted in the start timeout message.
        /// </summary>
        protected int SERVICE_START_STOP_TIMEOUT = 120;

        protected ServiceControllerBase(CheckStatusHandler checkStatusCallback, StopTimerHandler stopTimerCallback, StartTimerHandler startTimerCallback, Form ownerForm, string serviceName)
        {
            _startTimerCallback = startTimerCallback;
            _stopTimerCallback = stopTimerCallback;
            _checkStatusCallback = checkStatusCallback;
            _ownerForm = ownerForm;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Get the status of the windows service.
        /// </summary>
        /// <returns></returns>
        protected ServiceStatus GetWinServiceStatus()
        {
            ServiceStatus status = ServiceStatus.Stopped;
            // Paused, PausePending and ContinuePending fall to default and are reported as
            // Stopped, as is a service that cannot be found.
            switch (this.GetServiceStatusLocal())
            {
                case ServiceControllerStatus.StartPending: status = ServiceStatus.Starting; break;
                case ServiceControllerStatus.StopPending: status = ServiceStatus.Stopping; break;
                case ServiceControllerStatus.Running: status = ServiceStatus.Running; break;
                case ServiceControllerStatus.Stopped:
                default: status = ServiceStatus.Stopped; break;
            }

            return status;
        }

        private ServiceControllerStatus GetServiceStatusLocal()
        {
            // A missing service reads as Stopped rather than throwing.
            ServiceController controller = GetServiceController();
            if (controller == null)
            {
                return ServiceControllerStatus.Stopped;
            }

            // Refresh discards the controller's cached values so Status reflects the service's
            // current state.
            controller.Refresh();
            return controller.Status;
        }


        /// <summary>
        /// Find the Windows service
        /// </summary>
        protected ServiceController GetServiceController()
        {
            if (_controller != null)
            {
                _controller.Refresh();
                return _controller;
            }

            foreach (ServiceController array in ServiceController.GetServices())
            {
                if (array.ServiceName == _serviceName)
                {
                    _controller = array;
                    Console.WriteLine(_controller.ServiceName);
                    _controller.Refresh();
                    return _controller;
                }
            }

            // Null when no installed service has exactly this name (case-sensitive comparison);
            // callers pass the result straight on.
            return null;
        }

        /// <summary>
        /// Start the windows service
        /// </summary>
        protected void StartService(ServiceController controller)
        {
            try
            {
                // The timer is stopped first so the periodic status check does not run while the
                // service changes state; finally restarts it even when an exception escapes.
                _stopTimerCallback();

                string message = string.Format(Resources.MessageStartingService, controller.ServiceName);
                WaitForm.ShowMessage(_ownerForm, message);
                _ownerForm.Cursor = Cursors.WaitCursor;

                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Starting service ... Start requested from Configuration ...");

                // First check if current user has Admin rights
                ProcessStartInfo processInfo = new ProcessStartInfo("NET");
                // The quotes keep a name with spaces as one argument, e.g. NET START "My Service".
                processInfo.Arguments = @"START """ + controller.ServiceName + @""""; // Note: This checks for service is started - default by "NET START"
                if (!IsCurrentUserAdmin())
                {
                    // runas asks Windows to launch NET elevated, which shows a UAC prompt for a
                    // non-admin user.
                    processInfo.Verb = "runas";
                }
                processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processInfo.CreateNoWindow = true;
                // Verb is only honoured with shell execute, so UseShellExecute is true exactly
                // when runas is set; otherwise NET runs directly without a window.
                processInfo.UseShellExecute = processInfo.Verb == "runas";
                // Disposing only releases the process handle; the code does not wait for NET to
                // exit and relies on polling the service instead. With shell execute Process.Start
                // may return null, which using accepts.
                using (Process process = Process.Start(processInfo))
                {
                }

                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Waiting for the service to start ...");
                // The ServiceController extension polls every 2 s and calls _checkStatusCallback
                // each time. It gives up after about 5 s if the service still reads Stopped,
                // otherwise after the full timeout.
                if (!controller.TryWaitForStatus(ServiceControllerStatus.Running, ServiceControllerStatus.Stopped, new TimeSpan(0, 0, SERVICE_START_STOP_TIMEOUT), _checkStatusCallback))
                {
                    // There is no catch, so this exception, or one from Process.Start, reaches the
                    // caller after the finally block runs.
                    throw new Exception(string.Format(@"The service did not start within {0} seconds.", SERVICE_START_STOP_TIMEOUT));
                } 
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Service Started");
            }
            finally
            {
                WaitForm.HideMessage();
                _ownerForm.Cursor = Cursors.Arrow;

                _startTimerCallback();
            }
        }

        /// <summary>
        /// Stop the windows service.
        /// </summary>
        protected void StopService(ServiceController controller)
        {
            try
            {
                _ownerForm.Cursor = Cursors.WaitCursor;
                _stopTimerCallback();

                string message = string.Format(Resources.MessageStoppingService, controller.ServiceName);
                WaitForm.ShowMessage(_ownerForm, message);

                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Stopping service ... Stop requested from Configuration ...");
                ProcessStartInfo processInfo = new ProcessStartInfo("NET");
                processInfo.Arguments = @"STOP """ + controller.ServiceName + @""""; // Note: This checks for service is stopped - default by "NET STOP"
                if (!IsCurrentUserAdmin())
                {
                    processInfo.Verb = "runas";
                }
                processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processInfo.CreateNoWindow = true;
                processInfo.UseShellExecute = processInfo.Verb == "runas";
                using (Process process = Process.Start(processInfo))
                {
                }
                // Blocks for up to SERVICE_START_STOP_TIMEOUT seconds and throws System.ServiceProcess.TimeoutException if
                // the service is still not stopped.
                controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, SERVICE_START_STOP_TIMEOUT));
                // WaitForStatus has already returned at this point, so the status is normally
                // Stopped and this passes on its first check; _checkStatusCallback is not invoked
                // during that blocking wait.
                if (!controller.TryWaitForStatus(ServiceControllerStatus.Stopped, ServiceControllerStatus.Running, new TimeSpan(0, 0, SERVICE_START_STOP_TIMEOUT), _checkStatusCallback))
                {
                    throw new Exception("Cannot stop service");
                }

                // The message, cursor and timer are reset in the finally block.
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Service Stopped");
            }
            finally
            {
                WaitForm.HideMessage();
                _ownerForm.Cursor = Cursors.Arrow;
                _startTimerCallback();
            }
        }

        /// <summary>
        /// Check the current user has admin rights
        /// </summary>
        protected bool IsCurrentUserAdmin()
        {
            try
            {
                // Any failure to read the identity counts as non-admin, which sends NET through
                // the runas path.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
