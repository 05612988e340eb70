/*
 * Builds msg.MappedBatchFields by resolving each configured batch field mapping against the
 * message, after checking that the destination exists in the batch class's field definitions. Up
 * to five attempts are made. Each retry waits 500 ms and forces a metadata refresh before reading
 * the definitions again. Missing definitions or fields are acted on only in the last attempt,
 * where the configured import mode decides whether to continue, reject the message or flag it for
 * QC. Execute always returns true; the outcome is carried in the message's doRejectMessage and
 * isFaultMessage flags and its error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.Common.DORVOLINLog;
using Galtarix.ACFaxShare.AscentCaptureData;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.Threading;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class MapBatchFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private DestinationConfig _config;
        private Messages.Message _message;

        private const int RETRY_TIME_MILISECONDS = 500; //500msecs
        private const int RETRY_MAX_TIMES = 5;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(MapBatchFieldsCommand));

        public MapBatchFieldsCommand(DestinationConfig config, Messages.Message msg)
        {
            this._config = config;
            this._message = msg;
        }
        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            MapBatchFields(this._message);
            return true;
        }

        /// <summary>
        /// Returns false when the configured batch class or its field definitions cannot be read.
        /// </summary>
        private bool GetBatchFieldDef(Message msg,
            out Galtarix.ACFaxShare.AscentCaptureData.BatchClass batchClass,
            out Galtarix.ACFaxShare.AscentCaptureData.BatchFieldDefinition[] batchFieldDefs)
        {
            batchClass = ACMetadataWrapper.GetBatchClass(_config.BatchClass);
            batchFieldDefs = Config.ACMetadataWrapper.GetBatchFieldDefinitions(batchClass);
            if (batchClass == null || batchFieldDefs == null)
                return false;
            return true;
        }

        /// <summary>
        /// Returns false to ask for another attempt, or on the final attempt when the message is
        /// rejected. Before the final attempt, a missing definition list or field gives false at
        /// once; only the final attempt applies the import mode.
        /// </summary>
        private bool AddBatchFields(ref Message msg, BatchFieldDefinition[] batchFieldDefs, bool lastAttempt)
        {
            if (batchFieldDefs == null)
            {
                if (lastAttempt)
                {
                    _logger.Error("Cannot get batch fields from KC");
                    UpdateImportStatus();
                    if (_message.doRejectMessage)
                    {
                        SetMessageError(msg, EventLogID.TCM_AEF_KC_PLUGIN_ERR_OPERATION_TIMEOUT);
                        return false;
                    }
                }
                return false;
            }
            // A fresh case-insensitive dictionary replaces any earlier one. Two mappings whose
            // destinations differ only in case make Add throw, which MapBatchFields catches as a
            // failed attempt.
            msg.MappedBatchFields = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            Config.FieldMappings mappings = this._config.BatchFieldMappings;
            if (mappings != null)
            {
                foreach (Config.FieldMapping mapping in mappings)
                {
                    String newValue = String.Empty;
                    if (GetBatchField(mapping.Destination, batchFieldDefs) != null)
                    {
                        newValue = msg.ResolveValue(mapping.Source, BrandProviderRegistry.Instance().GetConnectorMappingPrefix());
                    }
                    else
                    {
                        // On the final attempt with a mode that does not reject, the missing field
                        // is still added with an empty value and the loop goes on to the next
                        // mapping.
                        if (lastAttempt)
                        {
                            _logger.Error(String.Format("Batch  field '{0}' in the configuration doesn't have respective field in batch class.", mapping.Destination));
                            UpdateImportStatus();
                            if (_message.doRejectMessage)
                            {
                                SetMessageError(msg, EventLogID.TCM_AEF_KC_PLUGIN_XMLAUTOIMPORT_MAPPING_INVALID);
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    msg.MappedBatchFields.Add(mapping.Destination, newValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing for a message already marked for rejection. Example: definitions first
        /// readable on attempt 3 means attempts 1 and 2 continue, attempt 3 breaks, and the waits
        /// add up to 2 × 500 = 1000 ms.
        /// </summary>
        private void MapBatchFields(Message msg)
        {
            if (msg.doRejectMessage)
                return;

            Galtarix.ACFaxShare.AscentCaptureData.BatchClass batchClass = null;
            Galtarix.ACFaxShare.AscentCaptureData.BatchFieldDefinition[] batchFieldDefs = null;
            for (int i = 1; i <= RETRY_MAX_TIMES; i++)
            {
                try
                {
                    if (i > 1)
                    {
                        // Clears the partial result from the failed attempt.
                        msg.MappedBatchFields.Clear();
                        _logger.Info(String.Format("MapBatchFields: Mapping of batch fields failed. Retrying({0}/{1}) to map batch fields.", i, RETRY_MAX_TIMES));
                        System.Threading.Thread.Sleep(RETRY_TIME_MILISECONDS);
                        ACMetadataWrapper.SetForceRefresh(true);
                    }
                    else
                        _logger.Info("MapBatchFields: Mapping batch fields ... ");
                    if (!this.GetBatchFieldDef(msg, out batchClass, out batchFieldDefs))
                    {
                        // The call with null definitions runs the last-attempt logging and
                        // import-mode handling.
                        if (i == RETRY_MAX_TIMES)
                            this.AddBatchFields(ref msg, null, true);
                        continue;
                    }
                    if (!this.AddBatchFields(ref msg, batchFieldDefs, i == RETRY_MAX_TIMES))
                    {
                        continue;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    _logger.Error("MapBatchFields: Mapping of batch fields failed with Exception.", ex);
                    // An exception on the last attempt applies the import mode the same way a
                    // missing field does.
                    if (i == RETRY_MAX_TIMES)
                    {
                        UpdateImportStatus();
                        if (_message.doRejectMessage)
                            SetMessageError(msg, EventLogID.TCM_AEF_KC_PLUGIN_XMLAUTOIMPORT_MAPPING_INVALID);
                    }
                }
                finally
                {
                    // Forced refresh is switched on only for a retry's own lookups and is cleared
                    // after every attempt, including ones that throw.
                    ACMetadataWrapper.SetForceRefresh(false);
                }
            }

        }
        /// <summary>
        /// Unlisted import modes change nothing. RejectMsgOnMissingField sets doRejectMessage,
        /// which the callers check before raising the message error.
        /// </summary>
        private bool UpdateImportStatus()
        {
            switch (_config.MsgImportMode)
            {
                case eMsgImportMode.ContinueImportOnMissingField:
                    _logger.Info("Mismatched configuration.Continue with next batch field  ");
                    break;
                case eMsgImportMode.RejectMsgOnMissingField:
                    _logger.Error("Mismatched configuration.Rejecting message");
                    _message.doRejectMessage = true;
                    break;
                case eMsgImportMode.ContinueImportAndSendToQC:
                    _logger.Info("Mismatched configuration.Continue with next batch field and batch will be sent to QC ");
                    _message.isFaultMessage = true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Matches names case-insensitively by lowercasing both sides and returns the first match,
        /// or null when the name is absent.
        /// </summary>
        private BatchFieldDefinition GetBatchField(String fieldName, BatchFieldDefinition[] batchFields)
        {
            foreach (BatchFieldDefinition fieldDef in batchFields)
            {
                if (fieldDef.Name.ToLower() == fieldName.ToLower())
                {
                    return fieldDef;
                }
            }
            return null;
        }

        #endregion
    }
}
