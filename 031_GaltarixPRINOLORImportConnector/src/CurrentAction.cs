/*
 * Lists the activity states the import connector can be in.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;

namespace Galtarix.PRINOLOR.ImportConnector
{
    internal enum CurrentAction
    {
        Idle,
        NotInOperatingTime,
        Polling,
        Processing,
        Stopping,
    }
}
