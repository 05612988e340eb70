/*
 * Declares a four-state service status, a contract to start, stop and query a service, and three
 * parameterless delegates for starting a timer, checking status and stopping a timer.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    internal enum ServiceStatus
    {
        Starting,
        Stopping,
        Running,
        Stopped
    }
    internal interface IServiceController
    {
        void StartService();
        void StopService();
        ServiceStatus GetServiceStatus();
    }

    internal delegate void StartTimerHandler();
    internal delegate void CheckStatusHandler();
    internal delegate void StopTimerHandler();
}
