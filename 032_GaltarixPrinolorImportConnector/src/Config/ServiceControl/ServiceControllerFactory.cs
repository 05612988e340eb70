using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl
{
    /// <summary>
    /// Picks the controller that matches the active brand.
    /// </summary>
    class ServiceControllerFactory
    {
        public IServiceController GetServiceController(CheckStatusHandler checkStatusCallback, StopTimerHandler stopTimerCallback, StartTimerHandler startTimerCallback, Form ownerForm)
        {
            // PRINOLOR brands run the connector as a process inside the TCSRV service; all other brands
            // use the service directly.
            if (Brand.BrandProviderRegistry.IsPRINOLOR)
            {
                return new PRINOLORServiceController(checkStatusCallback, stopTimerCallback, startTimerCallback, ownerForm);
            }

            return new AEFServiceController(checkStatusCallback, stopTimerCallback, startTimerCallback, ownerForm);
        }
    }
}
