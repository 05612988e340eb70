/*
 * Fills a message's mapped index fields from the configured field mappings, for destinations that
 * create documents and assign a form type. Execute gets the current document's index fields from
 * the importer and passes them with the message to MapIndexFields. That method stores each
 * resolved source value under its destination field name, or applies the configured import mode
 * when the field is missing. Execute returns true in every case; failure is signalled through the
 * message's reject flag and error code.
 */
using System;
using System.Collections.Generic;
using Galtarix.Common.DORVOLINLog;

using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	class MapIndexFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(MapIndexFieldsCommand));
		private GaltarixCaptureImportWrapper _importer = null;
		private DestinationConfig _config = null;
		private Message _message = null;

		public MapIndexFieldsCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, Message msg)
		{
			this._importer = importer;
			this._config = config;
			this._message = msg;
		}

		public bool Execute()
		{
			IDictionary<string, IndexField> documentIndexFields = null;

			// get document fields of the current document
			if(this._config.DoCreateDocument() && this._config.DoAssignFormType())
			{
				documentIndexFields = _importer.GetDocumentFields();

				this.MapIndexFields(_message, documentIndexFields);
			}		

			return true;
		}

        /// <summary>
        /// Does nothing for a message already rejected. Mapping stops at the first missing field
        /// that leads to rejection, leaving earlier entries in place. A destination listed twice,
        /// in any letter case, makes Add throw ArgumentException.
        /// </summary>
        private void MapIndexFields(Message msg, IDictionary<string, IndexField> indexFields)
		{
			if(msg.doRejectMessage == true)
				return;
			
			msg.MappedIndexFields = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);	// Prevent case sensitive index problems
			if(indexFields == null)
			{
				_logger.Error("Cannot get index fields from KC");
				msg.doRejectMessage = true;
				base.SetMessageError(msg, (int)CcErrorCode.CC_INDEXING_FAILED);
				return;
			}

            // Get the field mappings from the connector config file
            FieldMappings fieldMappings = this._config.IndexFieldMappings;

			if(fieldMappings != null)
			{
				// Loop through all mappings
                foreach (FieldMapping fieldMapping in fieldMappings)
				{
					string value = string.Empty;
					// Check if document fields exists in the batch class settings
					if(indexFields.ContainsKey(fieldMapping.Destination) == true)
					{
						value = msg.ResolveValue(fieldMapping.Source, Config.Brand.BrandProviderRegistry.Instance().GetConnectorMappingPrefix());
					}
					else
					{
                        UpdateImportStatus();

                        _logger.Info(string.Format("Index  field '{0}' in the configuration doesn't have respective field in batch class.", fieldMapping.Destination));
						// UpdateImportStatus sets the flag on _message while values are written to
						// msg; Execute passes _message, so both are the same object.
						if (_message.doRejectMessage)
						{
							base.SetMessageError(msg, (int)CcErrorCode.CC_FIELD_NAME_INVALID);
							return;
						}
					}

					// A missing field that does not cause rejection is still added, with an empty
					// value.
					msg.MappedIndexFields.Add(fieldMapping.Destination, value);

				}
			}
		}

		/// <summary>
		/// Records the effect of a missing field according to the import mode; a mode not listed
		/// leaves the message unchanged. It always returns false.
		/// </summary>
		private bool UpdateImportStatus()
		{
			
			switch(_config.MsgImportMode)
			{
				case eMsgImportMode.ContinueImportOnMissingField :
					_logger.Info("Mismatched configuration.Continue with next index field  ");
					break;
				case eMsgImportMode.RejectMsgOnMissingField :
					_logger.Error("Mismatched configuration.Rejecting message");
					this._message.doRejectMessage = true;
					break;
                case eMsgImportMode.ContinueImportAndSendToQC:
					_logger.Info("Mismatched configuration.Continue with next index field and batch will be sent to QC ");
					_message.isFaultMessage = true;
					break;
			}
			return false;
		}
	}
}
