using System;
using System.Collections.Generic;
using System.Xml;
using Galtarix.AscentCaptureModule;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Handlers of the simple field containers: each child element is one field, named by the
	/// element, its text the value.
	/// </summary>
	partial class ImportXmlFields
	{
		private int HandleSimpleBatchFields(XmlNode containerNode, GaltarixCaptureImportWrapper importer)
		{
			IDictionary<string, BatchField> fields = importer.GetBatchFields();
			if (fields == null)
			{
				return MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS;
			}
			foreach (XmlNode fieldNode in containerNode.SelectNodes("*"))
			{
				BatchField field;
				if (fields.TryGetValue(fieldNode.Name, out field))
				{
					field.Value = fieldNode.InnerText;
				}
				else if (DoRejectMsgOnXMLMismatch(String.Format("Batch field '{0}' doesn't exist", fieldNode.Name), "Continue with next batch field"))
				{
					return MESSAGE_ERROR_CANNOT_POPULATE_BATCH_FIELDS;
				}
			}
			return ERROR_OK;
		}

		private int HandleSimpleDocumentFields(XmlNode containerNode, GaltarixCaptureImportWrapper importer)
		{
			return SetIndexFields(containerNode, importer.GetDocumentFields(), "Document", MESSAGE_ERROR_CANNOT_POPULATE_DOCUMENT_FIELDS);
		}

		private int HandleSimpleFolderFields(XmlNode containerNode, GaltarixCaptureImportWrapper importer)
		{
			return SetIndexFields(containerNode, importer.GetFolderFields(), "Folder", MESSAGE_ERROR_CANNOT_POPULATE_FOLDER_FIELDS);
		}

		private int HandleSimpleExpectedBatchTotalFields(XmlNode containerNode, GaltarixCaptureImportWrapper importer)
		{
			IDictionary<string, ExpectedBatchTotal> totals = importer.GetExpectedBatchTotals();
			if (totals == null)
			{
				return MESSAGE_ERROR_CANNOT_POPULATE_EXPECTED_TOTAL_FIELD;
			}
			foreach (XmlNode fieldNode in containerNode.SelectNodes("*"))
			{
				ExpectedBatchTotal total;
				int value;
				if (totals.TryGetValue(fieldNode.Name, out total) && Int32.TryParse(fieldNode.InnerText, out value))
				{
					total.Value = value;
				}
				else if (DoRejectMsgOnXMLMismatch(String.Format("Expected batch total '{0}' doesn't exist or is no number", fieldNode.Name), "Continue with next expected total"))
				{
					return MESSAGE_ERROR_CANNOT_POPULATE_EXPECTED_TOTAL_FIELD;
				}
			}
			return ERROR_OK;
		}

		private int SetIndexFields(XmlNode containerNode, IDictionary<string, IndexField> fields, string owner, int error)
		{
			if (fields == null)
			{
				return error;
			}
			foreach (XmlNode fieldNode in containerNode.SelectNodes("*"))
			{
				IndexField field;
				if (fields.TryGetValue(fieldNode.Name, out field))
				{
					field.Value = fieldNode.InnerText;
				}
				else if (DoRejectMsgOnXMLMismatch(String.Format("{0} index field '{1}' doesn't exist", owner, fieldNode.Name), "Continue with next index field"))
				{
					return error;
				}
			}
			return ERROR_OK;
		}
	}
}
