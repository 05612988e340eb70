/*
 * Chooses the VRS command for a message: when DoVRSDeprecatedHandling is false it returns
 * VRSCommand2, and otherwise the older VRSCommand. The choice is logged at info level.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class VRSCommandFactory
    {
        static Logger _logger = Logger.GetLoggerInstance(typeof(VRSCommandFactory));
        
        public static IGaltarixCaptureCommand CreateVRSCommand(Message msg, DestinationConfig destinationConfig)
        {
            if (!destinationConfig.DoVRSDeprecatedHandling)
            {
                _logger.Info("Created VRSCommand2");
                return new VRSCommand2(msg, destinationConfig);
            }
            else
            {
                _logger.Info("Created VRSCommand");
                return new VRSCommand(msg, destinationConfig);
            }
        }
    }
}
