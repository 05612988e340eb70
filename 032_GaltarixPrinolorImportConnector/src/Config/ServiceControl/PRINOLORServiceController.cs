/*
 * Controls PRINOLOR-brand connectors, where the connector runs as the CaptureConnector process
 * inside the TCSRV Windows service. Each operation first consults the Windows service through
 * ServiceControllerBase, then reaches the process over a TCRPC session. OpenSession starts a
 * session and tests the connection to LOCALHOST; CloseSession ends it and clears the shared
 * _sessionId field. Start and stop pause the owner's status timer, show a wait message and poll
 * for the target state with the TryWaitForStatus extension below, which calls GetServiceStatus and
 * so opens and closes sessions of its own.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.Monitoring.TCRPC;

namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    class PRINOLORServiceController : ServiceControllerBase, IServiceController
    {
        private const string TCSRV_PROCESS_NAME = "CaptureConnector";
        private const string TCSRV_HOST_NAME = "LOCALHOST";

        /// <summary>
        /// Id of the open TCRPC session, or 0 after CloseSession; every method shares it, so only
        /// one session is tracked at a time.
        /// </summary>
        private uint _sessionId;

        public PRINOLORServiceController(CheckStatusHandler checkStatusCallback, StopTimerHandler stopTimerCallback, StartTimerHandler startTimerCallback, Form ownerForm)
            : base(checkStatusCallback, stopTimerCallback, startTimerCallback, ownerForm, "TCSRV")
        {
        }

        /// <summary>
        /// Start the PRINOLOR process.
        /// </summary>
        /// <returns></returns>
        public void StartService()
        {
            // TCSRV is started first if needed; the base StartService restarts the timer in its
            // own finally block, which is why the timer is stopped again below.
            if (GetWinServiceStatus() != ServiceStatus.Running)
            {
                StartService(GetServiceController());
            }

            try
            {
                _ownerForm.Cursor = Cursors.WaitCursor;
                _stopTimerCallback();

                string message = string.Format(Resources.MessageStartingService, BrandProviderRegistry.Instance().GetServiceName());
                WaitForm.ShowMessage(_ownerForm, message);

                // On a failed connection the method returns quietly; the finally block still hides
                // the message, closes the session and restarts the timer.
                if (!OpenSession())
                {
                    return;
                }

                TCRPCApplication.Instance.StartProcess(_sessionId, TCSRV_PROCESS_NAME);

                // Each poll calls GetServiceStatus, which reuses _sessionId for its own session. A
                // Stopped reading after any 500 ms pause ends the wait early and leads to the
                // exception.
                if (!this.TryWaitForStatus(ServiceStatus.Running, ServiceStatus.Stopped, new TimeSpan(0, 0, SERVICE_START_STOP_TIMEOUT), _checkStatusCallback))
                {
                    throw new Exception("Cannot start process.");
                }
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Cannot start process.", ex);
                // Rethrown after logging so the caller sees the failure; the finally block runs in
                // either case.
                throw;
            }
            finally
            {
                WaitForm.HideMessage();
                _ownerForm.Cursor = Cursors.Arrow;
                CloseSession();
                _startTimerCallback();
            }
        }

        /// <summary>
        /// Stop the PRINOLOR Process.
        /// </summary>
        /// <returns></returns>
        public void StopService()
        {
            // When TCSRV itself is stopped the method returns without touching the cursor, timer
            // or session.
            if (GetWinServiceStatus() == ServiceStatus.Stopped)
            {
                return;
            }

            try
            {
                _ownerForm.Cursor = Cursors.WaitCursor;

                // The session is opened before the timer is stopped, yet a failed connection still
                // reaches the finally block, which calls _startTimerCallback.
                if (!OpenSession())
                {
                    return;
                }

                _stopTimerCallback();

                string message = string.Format(Resources.MessageStoppingService, BrandProviderRegistry.Instance().GetServiceName());
                WaitForm.ShowMessage(_ownerForm, message);

                TCRPCApplication.Instance.ShutdownProcess(_sessionId, TCSRV_PROCESS_NAME);

                if (!this.TryWaitForStatus(ServiceStatus.Stopped, ServiceStatus.Running, new TimeSpan(0, 0, SERVICE_START_STOP_TIMEOUT), _checkStatusCallback))
                {
                    throw new Exception("Cannot stop process.");
                }
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Cannot start process.", ex);
                throw;
            }
            finally
            {
                WaitForm.HideMessage();
                _ownerForm.Cursor = Cursors.Arrow;
                CloseSession();
                _startTimerCallback();
            }
        }

        /// <summary>
        /// Get the status of the PRINOLOR Import Connector process.
        /// </summary>
        /// <returns></returns>
        public ServiceStatus GetServiceStatus()
        {
            // The process is only queried while TCSRV runs; Starting, Stopping and Stopped come
            // straight from the Windows service.
            ServiceStatus serviceStatus = GetWinServiceStatus();
            if (serviceStatus != ServiceStatus.Running)
            {
                return serviceStatus;
            }

            // OpenSession can return false with its session still open, so it is closed here
            // before Stopped is reported.
            if (!OpenSession())
            {
                CloseSession();
                return ServiceStatus.Stopped;
            }

            uint status = 0;
            try
            {
                TCRPCApplication.Instance.ProcessStatus(_sessionId, TCSRV_PROCESS_NAME, ref status);

                status = status & 65535; // Note: the taskId in the process Status for PRINOLOR based products contain both the connector id and the taskId
                // Example: a raw status of 0x00040003 is masked to 3 before these comparisons; any
                // value not listed is reported as Stopped.
                ServiceStatus enumStatus = ServiceStatus.Stopped;
                if (status == (uint)StatusCodes.TCPROCSTAT_NOTSTARTED) { enumStatus = ServiceStatus.Running; }
                else if (status == (uint)StatusCodes.TCPROCSTAT_STARTING) { enumStatus = ServiceStatus.Starting; }
                else if (status == (uint)StatusCodes.TCPROCSTAT_SHUTDOWN) { enumStatus = ServiceStatus.Stopping; }
                else if (status == (uint)StatusCodes.TCPROCSTAT_STOPPING) { enumStatus = ServiceStatus.Stopped; }
                else { enumStatus = ServiceStatus.Stopped; }

                return enumStatus;
            }
            catch (Exception ex)
            {
                // RPC failures are logged and reported as Stopped instead of reaching the polling
                // caller.
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not get process status.", ex);
                return ServiceStatus.Stopped;
            }
            finally
            {
                CloseSession();
            }
        }

        /// <summary>
        /// Errors from Disconnect or EndSession are ignored, and _sessionId is reset to 0 in every
        /// case.
        /// </summary>
        private void CloseSession()
        {
            try
            {
                TCRPCApplication.Instance.Disconnect(_sessionId);
                TCRPCApplication.Instance.EndSession(_sessionId);
            }
            catch { /*ignore*/; }
            finally
            {
                _sessionId = 0;
            }
        }

        /// <summary>
        /// StartSession runs outside the try, so its exceptions reach the caller; an exception from
        /// TestConnection closes the session and yields false.
        /// </summary>
        private bool OpenSession()
        {
            _sessionId = TCRPCApplication.Instance.StartSession();

            try
            {
                int errCode = 0;
                return TCRPCApplication.Instance.TestConnection(_sessionId, TCSRV_HOST_NAME, "", errCode, ref errCode);
            }
            catch (Exception)
            {
                CloseSession();
                return false;
            }
        }
    }

    /// <summary>
    /// Holds the wait helper for ServiceStatus values; ServiceControllerExtensions has the
    /// counterpart for ServiceControllerStatus.
    /// </summary>
    static class TCSRVControllerExtension
    {
        /// <summary>
        /// Polls every 500 ms until desiredStatus is seen, calling callback after each pause. It
        /// returns true at once if the first check already matches. It returns false once timeout
        /// has passed, when a reading after a pause equals breakStatus, or on
        /// ObjectDisposedException.
        /// </summary>
        public static bool TryWaitForStatus(this IServiceController serviceController, ServiceStatus desiredStatus, ServiceStatus breakStatus, TimeSpan timeout, CheckStatusHandler callback)
        {
            try
            {
                DateTime start = DateTime.UtcNow;
                while (serviceController.GetServiceStatus() != desiredStatus)
                {
                    if ((DateTime.UtcNow - start) > timeout)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                    callback();
                    // Only readings taken after a pause are compared with breakStatus, so a status
                    // that is already breakStatus still costs one 500 ms wait before failing.
                    if (serviceController.GetServiceStatus() == breakStatus)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
