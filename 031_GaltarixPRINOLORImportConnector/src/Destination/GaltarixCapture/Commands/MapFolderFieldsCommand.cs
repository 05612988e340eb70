/*
 * Builds the message's MappedFolderFields from the configured folder field mappings, but only when
 * the destination creates folders. Values are resolved from the message only for destinations that
 * exist among the folder fields fetched from Galtarix Capture; a missing destination is handled by
 * MsgImportMode. Failures never make Execute return false: they set msg.doRejectMessage and the
 * message's ErrorStringId instead.
 */
using System;
using System.Collections.Generic;
using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	class MapFolderFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		private GaltarixCaptureImportWrapper _importer;
		private DestinationConfig _config;
		private Message _message;
		private Logger _logger = Logger.GetLoggerInstance(typeof(MapFolderFieldsCommand));

		public MapFolderFieldsCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, Message msg)
		{
			this._importer = importer;
			this._config = config;
			this._message = msg;
		}

		#region IGaltarixCaptureCommand Members
		public bool Execute()
		{
			IDictionary<String, Galtarix.AscentCaptureModule.IndexField> folderFields= null;
			//If folder creation is enabled only fetch folder fields
			if(_config.DoCreateFolder())
			{
				folderFields = _importer.GetFolderFields();
				MapIndexFields(_message, folderFields);
			}
			return true;
		} //Execute method ends

		#endregion

		private void MapIndexFields(Message msg, IDictionary<String, IndexField> indexFields)
		{
			// A message already marked for rejection is left unchanged, including any
			// MappedFolderFields it already has.
			if (msg.doRejectMessage)
				return;
			// Initialize mapped folder fields
			msg.MappedFolderFields = new Dictionary<String, String>(StringComparer.InvariantCultureIgnoreCase);

			if (indexFields == null)
			{
				msg.doRejectMessage = true;
				_logger.Error("Cannot get folder fields from KC");
				SetMessageError(msg, MESSAGE_ERROR_CANNOT_POPULATE_FOLDER_FIELDS);
				return;
			}

			FieldMappings fieldMappings= _config.FolderFieldMappings;
			
			if (fieldMappings != null)
			{
				foreach (FieldMapping fieldMapping in fieldMappings)
				{
					String fieldValue = String.Empty;
					if (indexFields.ContainsKey(fieldMapping.Destination))
					{
						fieldValue = msg.ResolveValue(fieldMapping.Source, BrandProviderRegistry.Instance().GetConnectorMappingPrefix());
					}
					else
					{
						// A missing destination still gets an entry with an empty value unless the
						// mode is RejectMsgOnMissingField, in which case mapping stops with
						// MESSAGE_ERROR_FOLDER_FIELD_MAPPING_FAILED.
						UpdateImportStatus();
						_logger.Info(String.Format("Folder  field '{0}' in the configuration doesn't have respective field in batch class.", fieldMapping.Destination));
	                    if(_message.doRejectMessage)
	                    {
							SetMessageError(msg, MESSAGE_ERROR_FOLDER_FIELD_MAPPING_FAILED);
		                    return;
	                    }
					}
					// JIRA: JUA-59
					msg.MappedFolderFields.Add(fieldMapping.Destination, fieldValue);
				} //foreach (FieldMapping fieldMapping in config.FieldMappings) ends
			}
		}

		/// <summary>
		/// The return value is always false and unused here; only the side effects matter:
		/// RejectMsgOnMissingField sets doRejectMessage and ContinueImportAndSendToQC sets
		/// isFaultMessage.
		/// </summary>
		private bool UpdateImportStatus()
		{
			switch (this._config.MsgImportMode)
			{
				case eMsgImportMode.ContinueImportOnMissingField:
					this._logger.Info("Mismatched configuration.Continue with next folder field  ");
					break;
				case eMsgImportMode.RejectMsgOnMissingField:
					this._logger.Error("Mismatched configuration.Rejecting message");
					this._message.doRejectMessage = true;
					break;
				case eMsgImportMode.ContinueImportAndSendToQC:
					this._logger.Info("Mismatched configuration.Continue with next folder field and batch will be sent to QC  ");
					this._message.isFaultMessage = true;
					break;
				default:
					break;
			}
			return false;
		}
	}
}
