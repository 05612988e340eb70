using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Service;

namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
    /// States a dispatch worker can report.
    /// </summary>
    internal enum CurrentAction
    {
        Idle,
        NotInOperatingTime,
        Polling,
        Processing,
        Stopping,
    }
}
