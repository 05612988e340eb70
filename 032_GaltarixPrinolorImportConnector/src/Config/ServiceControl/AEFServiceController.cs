/*
 * Controls the brand's connector as a plain Windows service named by BrandProviderRegistry,
 * delegating start, stop and status to ServiceControllerBase, which runs NET START/STOP and waits
 * for the new state.
 */
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    class AEFServiceController : ServiceControllerBase, IServiceController
    {
        public AEFServiceController(CheckStatusHandler checkStatusCallback, StopTimerHandler stopTimerCallback, StartTimerHandler startTimerCallback, Form ownerForm)
            : base(checkStatusCallback, stopTimerCallback, startTimerCallback, ownerForm, Brand.BrandProviderRegistry.Instance().GetServiceName())
        {
        }

        public void StartService()
        {
            StartService(GetServiceController());
        }

        public void StopService()
        {
            StopService(GetServiceController());
        }

        public ServiceStatus GetServiceStatus()
        {
            return GetWinServiceStatus();
        }
    }
}
