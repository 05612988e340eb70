/*
 * Shared error handling for the capture import commands: each command records a numeric code in
 * _lastError, and the message-level handlers also turn that code into text through
 * ResolveErrorCode and mark the Message as rejected, delayed or ignored. Global handlers only
 * record the code, optionally with extra text kept in a static field that ResolveErrorCode appends
 * for the missing-class codes. WriteCustomStorageStrings copies every message field into document
 * or folder custom storage strings under a prefixed key. A second namespace block adds ErrorCode,
 * whose success value matches ERROR_OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.AscentCaptureModule;
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	public partial class GaltarixCaptureCommandBase
	{
		#region Error Codes
		/// <summary>
		/// Zero means success; any other value held in _lastError is one of the failure codes
		/// below.
		/// </summary>
		public const int ERROR_OK = 0;

		/// <summary>
		/// Codes 1–13 are global and 100–140 are per message; ResolveErrorCode maps most of them to
		/// text, and any code without a case there, including ERROR_OK,
		/// MESSAGE_ERROR_MANDATORY_FIELD_EMPTY, the two script codes 128 and 129, and
		/// ERROR_UNKNOWN, resolves to "Unknown error code".
		/// </summary>
		public const int GLOBAL_ERROR_CANNOT_CREATE_BATCH = 3;
		public const int GLOBAL_ERROR_CANNOT_CLOSE_BATCH = 1;
		public const int GLOBAL_ERROR_CANNOT_CREATE_DOCUMENT = 4;
		public const int GLOBAL_ERROR_CANNOT_CREATE_FODLER = 5;
		public const int GLOBAL_ERROR_CANNOT_LOGIN_TO_KC = 6;
		public const int GLOBAL_ERROR_BATCH_CLASS_DOES_NOT_EXIST = 8;
		public const int GLOBAL_ERROR_OUT_OF_SCAN_LICENSES = 9;
		public const int GLOBAL_ERROR_DOC_CLASS_DOES_NOT_EXIST = 10;
		public const int GLOBAL_ERROR_FOLDER_CLASS_DOES_NOT_EXIST = 11;
		public const int GLOBAL_ERROR_SHUTDOWN = 12;
		public const int GLOBAL_ERROR_SHUTDOWN_LIC = 13;
		public const int MESSAGE_ERROR_MANDATORY_FIELD_EMPTY = 100;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS = 101;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_DOCUMENT_FIELDS = 102;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_FOLDER_FIELDS = 103;
		public const int MESSAGE_ERROR_CANNOT_IMPORT_IMAGE = 104;
		public const int MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED = 105;		// used for both core pipeline and scripts at the moment...
		public const int MESSAGE_ERROR_EMPTY_DOCUMENT = 106;			// Indicates that a doc doesn't contain any pages, therefore cannot exist in KC
		public const int MESSAGE_ERROR_XML_MAPPING_FAILED = 107;
		public const int MESSAGE_ERROR_XML_INPUT_TOO_MANY_BATCHES = 108;
		public const int MESSAGE_ERROR_XML_MAPPING_XSLT_ERROR = 109;
		public const int MESSAGE_ERROR_XML_MAPPING_XSLT_MISSING = 110;
		public const int MESSAGE_ERROR_XML_MAPPING_STYLESHEET_FILES_MISSING = 111;
		public const int MESSAGE_ERROR_XML_MAPPING_MISSING = 112;
		public const int MESSAGE_ERROR_XML_IMPORT_FAILED = 113;
		public const int MESSAGE_ERROR_EMPTY_FOLDER = 116;
		public const int MESSAGE_ERROR_MISSING_ATTACHMENT = 117;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_TABLE_ROW = 118;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_TABLE_FIELD = 119;
		public const int MESSAGE_ERROR_CANNOT_POPULATE_EXPECTED_TOTAL_FIELD = 120;
		public const int MESSAGE_ERROR_XML_MAPPING_IMPORTSESSION_CORRUPTED = 121;
		public const int MESSAGE_ERROR_XML_MAPPING_IMPORTSESSION_XMLTYPE_MISSING = 122;
		public const int MESSAGE_ERROR_CANNOT_IMPORT_IMAGES = 123;
		public const int MESSAGE_ERROR_CANNOT_CREATE_BATCH = 124;
		public const int MESSAGE_ERROR_BATCH_CLASS_DOES_NOT_EXIST = 125;
		public const int MESSAGE_ERROR_CANNOT_CREATE_DOCUMENT = 126;
		public const int MESSAGE_ERROR_CANNOT_CREATE_FOLDER = 127;
		public const int MESSAGE_ERROR_CUSTOM_SCRIPT_EXCEPTION = 128;
		public const int MESSAGE_ERROR_SCRIPT_IGNORE_EXCEPTION = 129;
		public const int MESSAGE_ERROR_DOCUMENT_FIELD_MAPPING_FAILED = 130;
		public const int MESSAGE_ERROR_BATCH_FIELD_MAPPING_FAILED = 131;
		public const int MESSAGE_ERROR_FOLDER_FIELD_MAPPING_FAILED = 132;
		public const int MESSAGE_ERROR_EXPECETD_BATCHTOTAL_FIELD_MAPPING_FAILED = 133;
		public const int MESSAGE_ERROR_TABLE_ROW_FIELD_MAPPING_FAILED = 134;
		public const int MESSAGE_ERROR_TABLE_FIELD_MAPPING_FAILED = 135;
		public const int MESSAGE_ERROR_COULD_NOT_CREATE_DUPLICATE_BATCH = 136;
		public const int MESSAGE_ERROR_LONG_FILENAME = 137;
		public const int MESSAGE_ERROR_XML_DOCUMENT_CONVERSION = 138;
		public const int MESSAGE_ERROR_DOCUMENT_CONVERSION = 139;
		public const int MESSAGE_ERROR_VRS_BLANK_PAGES = 140;

		public const int ERROR_UNKNOWN = 999;

		#endregion

		#region Additional Info for error handling

		/// <summary>
		/// Appended as the error text when MESSAGE_ERROR_XML_DOCUMENT_CONVERSION is resolved.
		/// </summary>
		public const string ADD_INFO_DOCCONV_XML_RENDERING = "Root XML document could not be converted as XML rendering is disabled.";

		#endregion

		#region Private members
		/// <summary>
		/// Last error of this command instance, reset to ERROR_OK on construction and overwritten
		/// by each On...Error handler.
		/// </summary>
		private int _lastError;
		/// <summary>
		/// Static, so one value is shared by every command instance: each constructor clears it,
		/// only the two-argument OnGlobalError sets it, and ResolveErrorCode reads it for the
		/// batch, document and folder class codes.
		/// </summary>
		private static string _lastErrorAdditionalInfo;
		#endregion

		#region Constructor/Destructor
		protected GaltarixCaptureCommandBase()
		{
			this._lastError = ERROR_OK;
			_lastErrorAdditionalInfo = string.Empty;
		}
		#endregion

		#region Public members

		public int GetLastError()
		{
			return this._lastError;
		}
		public void SetLastError(int lastError)
		{
			this._lastError = lastError;
		}

		#endregion

		#region Protected memebers

		/// <summary>
		/// Global errors only record the code; no message is rejected or delayed here.
		/// </summary>
		protected void OnGlobalError(int errorCode)
		{
			this._lastError = errorCode;
		}

		/// <summary>
		/// The extra text is stored statically, so a later ResolveErrorCode for a missing batch,
		/// document or folder class appends it even when called from another command instance.
		/// </summary>
		protected void OnGlobalError(int errorCode, string additionalInfo)
		{
			this._lastError = errorCode;
			_lastErrorAdditionalInfo = additionalInfo;
		}

		/// <summary>
		/// ResolveErrorCode is called without additional info, so the shutdown codes give their
		/// short text and MESSAGE_ERROR_DOCUMENT_CONVERSION ends right after "The error is: ".
		/// </summary>
		protected void OnMessageError(Message message, int errorCode)
		{
			this._lastError = errorCode;
			message.SetRejected(ResolveErrorCode(GetLastError()));
		}

		/// <summary>
		/// Same as OnMessageError but marks the message delayed, with break code
		/// KC_DESTINATION_ERROR, instead of rejected.
		/// </summary>
		protected void OnMessageDelayError(Message message, int errorCode)
		{
			this._lastError = errorCode;
			message.SetDelayed(ResolveErrorCode(GetLastError()), eBreakCodes.KC_DESTINATION_ERROR);
		}

		/// <summary>
		/// This method has been introduced to address JIA-41421 - to make sure that Message Error is set even if no other error handling method is triggered
		/// at the end of the command. It only stores the error id on the message, because some of the commands are missing proper (global or message) error handling.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="errorId"></param>
		protected void SetMessageError(Message message, int errorId)
		{
			message.ErrorStringId = errorId;
		} // SetMessageError() method ends

		/// <summary>
		/// Sets message status to DELAYED for all messages in messageList.
		/// </summary>
		/// <param name="messageList">The list of message to set as delayed.</param>
		/// <param name="errorCode">Delayed error code.</param>
		protected void SetAllDelayed(List<Message> messageList, int errorCode)
		{
			// A null list is ignored; otherwise every message gets the same code, and _lastError
			// holds errorCode once the list had at least one entry.
			if (messageList != null)
			{
				foreach (Message msg in messageList)
				{
					SetDelayed(msg, errorCode);
				}
			}
		}

		/// <summary>
		/// Sets message as delayed.
		/// </summary>
		/// <param name="msg">The message to set as delayed.</param>
		/// <param name="errorCode">Delayed error code.</param>
		protected void SetDelayed(Message msg, int errorCode)
		{
			OnMessageDelayError(msg, errorCode);
		}

		/// <summary>
		/// Stores MESSAGE_ERROR_CUSTOM_SCRIPT_EXCEPTION but rejects with the script's own text;
		/// ResolveErrorCode has no case for that code.
		/// </summary>
		protected void OnScriptCustomError(Message message, string errorMessage)
		{
			this._lastError = MESSAGE_ERROR_CUSTOM_SCRIPT_EXCEPTION;
			message.SetRejected(errorMessage);
		}

		/// <summary>
		/// Marks the message as ignored with the script's text; doNotifyArchive is passed straight
		/// to SetIgnore.
		/// </summary>
		protected void OnScriptIgnoreException(Message message, string errorMessage, bool doNotifyArchive)
		{
			this._lastError = MESSAGE_ERROR_SCRIPT_IGNORE_EXCEPTION;
			message.SetIgnore(errorMessage, doNotifyArchive);
		}

		/// <summary>
		/// additionInfo is used only by the two shutdown codes and by
		/// MESSAGE_ERROR_DOCUMENT_CONVERSION; the missing-class codes read the static
		/// _lastErrorAdditionalInfo instead. A null additionInfo is treated as empty.
		/// </summary>
		public static string ResolveErrorCode(int errorCode, string additionInfo = null)
		{
			if (additionInfo == null)
			{
				additionInfo = "";
			}

			switch (errorCode)
			{
				case GLOBAL_ERROR_CANNOT_CREATE_BATCH:
					return "Could not create batch";
				case GLOBAL_ERROR_CANNOT_CREATE_DOCUMENT:
					return "Could not create document";
				case GLOBAL_ERROR_CANNOT_CREATE_FODLER:
					return "Could not create folder";
				case GLOBAL_ERROR_CANNOT_LOGIN_TO_KC:
					return "Could not login to Galtarix Capture";
				case GLOBAL_ERROR_BATCH_CLASS_DOES_NOT_EXIST:
					return "Configured batch class does not exist:\r\n" + _lastErrorAdditionalInfo;
				case GLOBAL_ERROR_DOC_CLASS_DOES_NOT_EXIST:
					return "Configured document class does not exist:\r\n" + _lastErrorAdditionalInfo;
				case GLOBAL_ERROR_FOLDER_CLASS_DOES_NOT_EXIST:
					return "Configured folder class does not exist:\r\n" + _lastErrorAdditionalInfo;
				case GLOBAL_ERROR_OUT_OF_SCAN_LICENSES:
					return "Out of Galtarix Capture scan licenses";
				case GLOBAL_ERROR_CANNOT_CLOSE_BATCH:
					return "Galtarix capture could not close the batch";
				case GLOBAL_ERROR_SHUTDOWN:
					// Example: ResolveErrorCode(12, "stop requested") returns "Delayed due to
					// shutdown. stop requested"; with no info it returns "Delayed due to
					// shutdown".
					if (additionInfo.Length > 0)
						return "Delayed due to shutdown. " + additionInfo;
					else
						return "Delayed due to shutdown";
				case GLOBAL_ERROR_SHUTDOWN_LIC:
					if (additionInfo.Length > 0)
						return "Delayed due to shutdown or out of scan licenses error. " + additionInfo;
					else
						return "Delayed due to shutdown or out of scan licenses error";
				case MESSAGE_ERROR_EMPTY_DOCUMENT:
					return "Document without any pages cannot be created";
				case MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS:
					return "Could not populate batch fields";
				case MESSAGE_ERROR_CANNOT_POPULATE_DOCUMENT_FIELDS:
					return "Could not populate document fields";
				case MESSAGE_ERROR_CANNOT_POPULATE_FOLDER_FIELDS:
					return "Could not populate folder fields";
				case MESSAGE_ERROR_CANNOT_IMPORT_IMAGE:
					return "Could not import image";
				case MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED:
					return "Custom script execution failed";
				case MESSAGE_ERROR_XML_MAPPING_FAILED:
					return "XML mapping failed";
				case MESSAGE_ERROR_XML_INPUT_TOO_MANY_BATCHES:
					return "XML input contains more than 1 batches";
				case MESSAGE_ERROR_XML_MAPPING_XSLT_ERROR:
					return "XML mapping with XSLT transformation failed";
				case MESSAGE_ERROR_XML_MAPPING_XSLT_MISSING:
					return "XSLT stylesheet missing. Deactivate XML mapping or create the mapping stylesheet.";
				case MESSAGE_ERROR_XML_MAPPING_STYLESHEET_FILES_MISSING:
					return "Stylesheet files for XML mapping missing";
				case MESSAGE_ERROR_XML_MAPPING_MISSING:
					return "XML mapping missing. There are no input XML fields to be mapped from.";
				case MESSAGE_ERROR_XML_IMPORT_FAILED:
					return "XML import failed";
				case MESSAGE_ERROR_EMPTY_FOLDER:
					return "Empty folder cannot be created";
				case MESSAGE_ERROR_MISSING_ATTACHMENT:
					return "Attachment is missing";
				case MESSAGE_ERROR_CANNOT_POPULATE_TABLE_ROW:
					return "Could not create table row";
				case MESSAGE_ERROR_CANNOT_POPULATE_TABLE_FIELD:
					return "Could not populate document table field";
				case MESSAGE_ERROR_CANNOT_POPULATE_EXPECTED_TOTAL_FIELD:
					return "Could not populate expected total field";
				case MESSAGE_ERROR_XML_MAPPING_IMPORTSESSION_CORRUPTED:
					return "Received <ImportSession> element corrupted (no batch element available)";
				case MESSAGE_ERROR_XML_MAPPING_IMPORTSESSION_XMLTYPE_MISSING:
					return "XSLT stylesheet and XmlType missing for <ImportSession> input, but XML mapping is activated.";
				case MESSAGE_ERROR_CANNOT_IMPORT_IMAGES:
					return "Could not import images";
				case MESSAGE_ERROR_CANNOT_CREATE_BATCH:
					return "Could not create batch with XmlAutoImport or generic XML mapping";
				case MESSAGE_ERROR_BATCH_CLASS_DOES_NOT_EXIST:
					return "Batch class required for XmlAutoImport or generic XML mapping does not exist";
				case MESSAGE_ERROR_CANNOT_CREATE_DOCUMENT:
					return "FormType required for XmlAutoImport or generic XML mapping does not exist";
				case MESSAGE_ERROR_CANNOT_CREATE_FOLDER:
					return "Folder class required for XmlAutoImport or generic XML mapping does not exist";
				case MESSAGE_ERROR_BATCH_FIELD_MAPPING_FAILED:
					return "Batch field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_FOLDER_FIELD_MAPPING_FAILED:
					return "Folder field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_TABLE_ROW_FIELD_MAPPING_FAILED:
					return "Table row field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_TABLE_FIELD_MAPPING_FAILED:
					return "Table field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_EXPECETD_BATCHTOTAL_FIELD_MAPPING_FAILED:
					return "Expected total field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_DOCUMENT_FIELD_MAPPING_FAILED:
					return "Document field mapping failed: Configuration mismatch";
				case MESSAGE_ERROR_COULD_NOT_CREATE_DUPLICATE_BATCH:
					return "Could not create duplicate batch";
				case MESSAGE_ERROR_LONG_FILENAME:
					return "Cannot create batch. File name is too long.";
				case MESSAGE_ERROR_XML_DOCUMENT_CONVERSION:
					// Resolves through code 139 with the fixed rendering text, so the result ends
					// "The error is: Root XML document could not be converted as XML rendering is
					// disabled."
					return ResolveErrorCode(MESSAGE_ERROR_DOCUMENT_CONVERSION, ADD_INFO_DOCCONV_XML_RENDERING);
				case MESSAGE_ERROR_DOCUMENT_CONVERSION:
					return "The message could not be imported into Galtarix Capture due to a document conversion error. The error is: " + additionInfo;
				case MESSAGE_ERROR_VRS_BLANK_PAGES:
					return "All pages in the message were blank and have been removed by VRS";
				default:
					return "Unknown error code";

			} //switch end
		} //ResolveErrorCode() method end

		#endregion

		/// <summary>
		/// Selects whether WriteCustomStorageStrings writes to a document or a folder; CSS_PREFIX
		/// goes in front of every field key, so a field named Amount is stored as ED_CSS_Amount.
		/// </summary>
		protected enum CSS_TARGET { Document = 0, Folder };
		protected const string CSS_PREFIX = "ED_CSS_";

		/// <summary>
		/// The object counts as a document only when its runtime type is exactly DocumentClass_2;
		/// any other type is cast to Folder. cssTarget alone picks the write call, so it must agree
		/// with the object passed in, otherwise the chosen write receives a null document or
		/// folder.
		/// </summary>
		protected void WriteCustomStorageStrings(Object docOrFolder, CSS_TARGET cssTarget, GaltarixCaptureImportWrapper _importer, Message message)
		{
			Document doc = null;
			Folder folder = null;

			if (docOrFolder.GetType() == typeof(DocumentClass_2))
			{
				doc = (Document)docOrFolder;
			}
			else
			{
				folder = (Folder)docOrFolder;
			}

			foreach (var field in message.Fields)
			{
				// Null and empty values both take the else branch below.
				if (!string.IsNullOrEmpty(field.Value))
				{
					// if too long - we need to truncate because the KC API has 256 just limit (JIA-38333)
					string shortVal = field.Value;
					// Values longer than 255 characters are cut to their first 255; a
					// 300-character value keeps characters 0 to 254.
					if (shortVal.Length > 255)
					{
						shortVal = shortVal.Substring(0, 255);
					}

					if (cssTarget == CSS_TARGET.Folder)
					{
						_importer.WriteFolderStorageString(folder, string.Format("{0}{1}", CSS_PREFIX, field.Key), shortVal);
					}
					else
					{
						_importer.WriteDocumentStorageString(doc, string.Format("{0}{1}", CSS_PREFIX, field.Key), shortVal);
					}
				}
				else
				{
					// write "null" -> otherwise buffer will show old value
					if (cssTarget == CSS_TARGET.Folder)
					{
						_importer.WriteFolderStorageString(folder, string.Format("{0}{1}", CSS_PREFIX, field.Key), "null");
					}
					else
					{
						_importer.WriteDocumentStorageString(doc, string.Format("{0}{1}", CSS_PREFIX, field.Key), "null");
					}
				}
			}
		}
	}
}

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Result codes of the XML mapping and re-route steps; other values are the command error
	/// codes of GaltarixCaptureCommandBase.
	/// </summary>
	internal static class ErrorCode
	{
		/// <summary>
		/// Equals ERROR_OK, so results from either set of constants compare as success the same
		/// way.
		/// </summary>
		public const int NoError = 0;
	}
}
