/*
 * Polls a Windows ServiceController until it reaches a desired state, refreshing it and calling
 * the caller's callback every two seconds. It gives up early when the service sits in a break
 * state.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    internal static class ServiceControllerExtensions
    {
        public static bool TryWaitForStatus(this ServiceController serviceController, ServiceControllerStatus desiredStatus, ServiceControllerStatus breakStatus, TimeSpan timeout, CheckStatusHandler callback)
        {
            // Undefined enum values are rejected before any waiting starts.
            if (!Enum.IsDefined(typeof(ServiceControllerStatus), desiredStatus))
            {
                throw new InvalidEnumArgumentException("desiredStatus", (int)desiredStatus, typeof(ServiceControllerStatus));
            }

            try
            {
                DateTime start = DateTime.UtcNow;
                serviceController.Refresh();
                while (serviceController.Status != desiredStatus)
                {
                    // The limit is 5000 ms while the last refreshed status equals breakStatus,
                    // otherwise the full timeout. Example: waiting for Running with break Stopped,
                    // a service still Stopped at the checks near 0, 2, 4 and 6 s fails at about 6
                    // s, since 6000 > 5000.
                    if ((DateTime.UtcNow - start).TotalMilliseconds > (serviceController.Status == breakStatus ? 5000 : timeout.TotalMilliseconds))
                    {
                        LogRegistry.GetLoggerInstance().LogInfo(typeof(ServiceControllerBase), $@"Timeout elapsed {DateTime.UtcNow} {start} {timeout.TotalSeconds}");
                        return false;
                    }

                    System.Threading.Thread.Sleep(2000);
                    callback();
                    serviceController.Refresh();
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
