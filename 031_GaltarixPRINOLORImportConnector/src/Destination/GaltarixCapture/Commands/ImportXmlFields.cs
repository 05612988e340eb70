/*
 * Copies one section of the message's OutputMappedXml into Galtarix Capture through the import
 * wrapper. The constructor registers one handler per known section name, and Execute uses the
 * section name it was given to find the first element with that name and call the matching
 * handler. Any nonzero result rejects the message with its resolved error text. For document
 * tables, names the table definition lacks are handled according to the destination's
 * MsgImportMode: reject the message, skip the item, or skip it and flag the message as faulty.
 */
using Galtarix.AscentCaptureModule;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Fills XML indexfields to Galtarix Capture batch, document objects.
	/// </summary>
	partial class ImportXmlFields : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		#region Private fields
		/// <summary>
		/// Import message.
		/// </summary>
		private Message _msg;
		/// <summary>
		/// Destination configuration.
		/// </summary>
		private DestinationConfig _config;
		/// <summary>
		/// KC importer interface.
		/// </summary>
		private GaltarixCaptureImportWrapper _importer;
		/// <summary>
		/// XML fields type.
		/// </summary>
		private string _sFieldsType;
		/// <summary>
		/// Logging member.
		/// </summary>
		private Logger _logger = Logger.GetLoggerInstance(typeof(ImportIndexFieldsCommand));

		/// <summary>
		/// Handler signature: receives the section element and returns ERROR_OK or an error code.
		/// </summary>
		private delegate int AddField2KC(XmlNode FieldNode, GaltarixCaptureImportWrapper importer);

		Dictionary<string, AddField2KC> _fieldHandlerDic;
		#endregion
		public ImportXmlFields(GaltarixCaptureImportWrapper importer, string sFieldsType, DestinationConfig config, Message msg)
		{
			this._msg = msg;
			this._config = config;
			this._importer = importer;
			this._sFieldsType = sFieldsType;
			// Keys are the section element names; once that element exists, a sFieldsType not
			// among these five makes the lookup in ImportFields throw, which is caught there and
			// reported as MESSAGE_ERROR_XML_IMPORT_FAILED.
			this._fieldHandlerDic = new Dictionary<string,AddField2KC>();
			this._fieldHandlerDic.Add("BatchFields",HandleSimpleBatchFields);
			this._fieldHandlerDic.Add("DocumentFields",HandleSimpleDocumentFields);
			this._fieldHandlerDic.Add("FolderFields",HandleSimpleFolderFields);
			this._fieldHandlerDic.Add("DocumentTables",AddDocumentTable);
			this._fieldHandlerDic.Add("ExpectedBatchTotalFields",HandleSimpleExpectedBatchTotalFields);
		}

		#region IGaltarixCaptureCommand Members
		public bool Execute()
		{
			int retVal = ImportFields(_msg, _msg.OutputMappedXml, _sFieldsType, _importer);
			
			// OnMessageError also stores the code in _lastError before rejecting the message.
			if (retVal != ERROR_OK)
			{
				OnMessageError(_msg, retVal);
			}
			if (retVal != ERROR_OK)
			{
				return false;
			}
			return true;
		} //Execute method ends
		#endregion

		private int ImportFields(Message msg, XmlNode importNode, string sFieldsType, GaltarixCaptureImportWrapper _importer)
		{
			int retVal = ERROR_OK;
			// A null mapped XML is an error, but a document that merely lacks the section returns
			// ERROR_OK with nothing imported.
			if (importNode != null)
			{
				// "//Name" matches anywhere in the document; only the first match is handled.
				XmlNode targetNode = importNode.SelectSingleNode(String.Format("//{0}", sFieldsType));

				if (targetNode != null)
				{
					try
					{
						retVal = _fieldHandlerDic[sFieldsType](targetNode, _importer);
					}
					catch (Exception ex)
					{
						_logger.Error(String.Format("Error adding field values to the {0}", sFieldsType), ex);
						return MESSAGE_ERROR_XML_IMPORT_FAILED;
					}

				}
			}
			else
			{
				_logger.Error(String.Format("There are no input Xml fields to be mapped from"));
				retVal = MESSAGE_ERROR_XML_MAPPING_MISSING; //mark message as error - we should have valid fields to add
			}

			return retVal;
		}

		/// <summary>
		/// Each child element of the section is a table whose name must match a table definition,
		/// each of its child nodes a row, and each row child a field set by element name to its
		/// inner text. Row trace: the first row calls AddTableRow with -1 and fills row 1, the
		/// second calls it with 1 and fills row 2, the third with 2 and fills row 3.
		/// </summary>
		private int AddDocumentTable(XmlNode containerNode, GaltarixCaptureImportWrapper importer)
		{
			//add table definitions
			foreach (XmlNode table in containerNode.SelectNodes("*"))
			{
				int numberOfRows = 0;
				int retVal;

				// Check if the target existing definition name
				if (!importer.ExistsTableDefinition(table.Name))
				{
					String errMessage = String.Format("Table definition '{0}' to the table doesn't exist ", table.Name);
					if (DoRejectMsgOnXMLMismatch(errMessage, "Continue with next table"))
					{
						return MESSAGE_ERROR_TABLE_FIELD_MAPPING_FAILED;
					}
					else
					{
						continue;
					}
				}

				IDictionary<String, Galtarix.AscentCaptureModule.IndexField> tableFields = null;
				foreach (XmlNode rowNode in table)
				{
					_logger.Debug("Adding table row: " + (numberOfRows - 1));
					if (!importer.AddTableRow(table.Name, numberOfRows - 1))
					{
						return MESSAGE_ERROR_CANNOT_POPULATE_TABLE_FIELD;
					}

					_logger.Debug("Success ...");

					if (numberOfRows == 0)
					{
						numberOfRows = 1; //we can only get definitions for a newly added row, so use 1 here
					}
					if (numberOfRows == 1)
					{
						_logger.Debug("Getting table fields ...");
						// Field definitions are read from row 1 only and reused for every later
						// row of the same table; a null result aborts with
						// MESSAGE_ERROR_CANNOT_POPULATE_TABLE_ROW.
						tableFields = importer.GetTableIndexFields(table.Name, numberOfRows);

						if (tableFields != null)
						{
							foreach (var tf in tableFields)
							{
								_logger.Debug(tf.Key);
							}
						}
						else
						{
							return MESSAGE_ERROR_CANNOT_POPULATE_TABLE_ROW;
						}

					}
					_logger.Debug("Adding row field values ...");

					foreach (XmlNode rowField in rowNode)
					{
						if (!tableFields.ContainsKey(rowField.Name))
						{
							String errMessage = String.Format("Error adding document table field '{0}' to the table '{1}'", rowField.Name, table.Name);

							if (DoRejectMsgOnXMLMismatch(errMessage, "Continue with next table field"))
							{
								return MESSAGE_ERROR_TABLE_ROW_FIELD_MAPPING_FAILED;
							}
							else
							{
								continue;
							}
						}
						_logger.Debug("table node name:" + table.Name + ", row: " + numberOfRows + ", indexField name: " + rowField.Name + ", value from xml: " + rowField.InnerText);

						if (!importer.SetTableFieldValue(table.Name, numberOfRows, rowField.Name, rowField.InnerText))
						{
							_logger.Debug("Could not set table field value");
							return MESSAGE_ERROR_CANNOT_POPULATE_TABLE_ROW;
						}
					}

					numberOfRows++;
				}
			}

			return ERROR_OK;
		}

		/// <summary>
		/// Returns true only in RejectMsgOnMissingField mode; ContinueImportAndSendToQC also sets
		/// isFaultMessage, and any other mode lets the caller skip the item.
		/// </summary>
		private bool DoRejectMsgOnXMLMismatch(String errMessage, String errInformation)
		{
			switch (this._config.MsgImportMode)
			{
				case eMsgImportMode.ContinueImportOnMissingField:
					_logger.Info(String.Format("{0}\n{1}", " Mismatched configuration.", errInformation));
					_logger.Info(errMessage);
					break;
				case eMsgImportMode.RejectMsgOnMissingField:
					_logger.Info("Mismatched configuration.Rejecting message.");
					_logger.Error(errMessage);
					return true;
				case eMsgImportMode.ContinueImportAndSendToQC:
					_logger.Info(String.Format("{0}\n{1}", " Mismatched configuration.", errInformation));
					_logger.Info(errMessage);
					this._msg.isFaultMessage = true;
					break;
				default:
					break;
			}
			return false;
		}
	}
}
