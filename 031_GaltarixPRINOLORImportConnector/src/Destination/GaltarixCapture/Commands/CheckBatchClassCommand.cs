/*
 * Verifies that a named batch class exists in the capture metadata before an import goes on. When
 * user profiles are enabled, Execute scans the classes visible to the importer's user name;
 * otherwise it looks the class up directly by name. A miss or an exception is handled according to
 * whether the name is the destination's configured batch class. If it is, a global error is
 * raised; if not, every message in the supplied list is delayed and the failure is logged. The
 * result is true only when the class was found.
 */
using System;
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class CheckBatchClassCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        /// <summary>
        /// Name being checked. It may differ from the destination's configured batch class, and
        /// that difference decides between a global error and delaying the messages.
        /// </summary>
        String _batchClassName;
        DestinationConfig _config;
        /// <summary>
        /// Messages to delay when a batch class other than the configured one is missing.
        /// </summary>
        private List<Message> _messageList;

        private Logger _logger = Logger.GetLoggerInstance(typeof(CheckBatchClassCommand));

        public CheckBatchClassCommand (DestinationConfig config, String batchClassName, List<Message> messageList)
        {
            _batchClassName = batchClassName;
            _config = config;
            _messageList = messageList;
        }

        #region "IGaltarixCapturCommand Members"

        /// <summary>
        /// Returns true only when the class is found. Every failure path returns false after
        /// applying the error or delay side effects.
        /// </summary>
        public bool Execute()
        {
            try
            {
                bool result = false;
                if (ACMetadataWrapper.UserProfileEnabled)
                {
                    result = CheckBatchClassbyUserId();
                }
                else
                {
                    result = CheckBatchClass();
                }

                if (!result)
                {
                    // Example: with configured class "A", a missing "A" raises a global error for
                    // the destination, while a missing "B" delays only the listed messages.
                    if (_config.BatchClass == _batchClassName)
                    {
                        OnGlobalError(GLOBAL_ERROR_BATCH_CLASS_DOES_NOT_EXIST, (_batchClassName + " for destination " + _config.DestinationName));
                    }
                    else
                    {
                        SetAllDelayed(_messageList, MESSAGE_ERROR_BATCH_CLASS_DOES_NOT_EXIST);
                        _logger.Error("Batch Class " + _batchClassName + " for XmlAutoImport or generic Xml mapping doesn't exist. Delay the message(s)");
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // An exception during the lookup is handled like a missing class, with the
                // exception also logged.
                if (_config.BatchClass == _batchClassName)
                {
                    OnGlobalError(GLOBAL_ERROR_BATCH_CLASS_DOES_NOT_EXIST, (_batchClassName + " for destination " + _config.DestinationName));
                    LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not check batch class:" + _batchClassName + " for destination " + _config.DestinationName, ex);
                }
                else
                {
                    SetAllDelayed(_messageList, MESSAGE_ERROR_BATCH_CLASS_DOES_NOT_EXIST);
                    _logger.Error ("Batch Class " + _batchClassName + " for XmlAutoImport or generic Xml mapping doesn't exist. Delay the message(s)", ex);
                }

                return false;
            }
        }

        #endregion

        private bool CheckBatchClass()
        {
            if (ACMetadataWrapper.GetBatchClass(_batchClassName) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Compares each visible class name to the checked name with exact, case-sensitive string
        /// equality. A null list counts as not found.
        /// </summary>
        private bool CheckBatchClassbyUserId()
        {
            ACFaxShare.AscentCaptureData.BatchClassItem[] batchclasslist = ACMetadataWrapper.GetAllBatchClassesByUserID(ImporterRegistry.Instance().GetUserName ());
            if (batchclasslist != null)
            {
                foreach (ACFaxShare.AscentCaptureData.BatchClassItem bc in batchclasslist)
                {
                    if (bc.Name == _batchClassName)
                        return true;
                }
            }
            return false;
        }
    }
}
