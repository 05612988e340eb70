using System;
using System.Collections.Generic;
using System.Xml;
using Galtarix.AscentCaptureModule;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Handlers of the field containers of the generic import schema: each child carries the
    /// field in its Name and Value attributes.
    /// </summary>
    partial class ImportAutoXmlFields
    {
        private int BatchFieldHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bDocFields)
        {
            IDictionary<string, BatchField> fields = importer.GetBatchFields();
            if (fields == null)
            {
                return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
            }
            foreach (XmlNode fieldNode in FieldNodesList)
            {
                string name = GetNameValueAttributes(fieldNode, "Name");
                BatchField field;
                if (fields.TryGetValue(name, out field))
                {
                    field.Value = GetNameValueAttributes(fieldNode, "Value");
                }
                else if (DoRejectMsgOnXMLMismatch(string.Format("Batch field '{0}' doesn't exist", name), "Continue processing next batch field"))
                {
                    return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
                }
            }
            return 0;
        }

        /// <summary>
        /// Index fields under a Document go to the current document, the others to the current
        /// folder.
        /// </summary>
        private int IndexFieldHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bDocFields)
        {
            IDictionary<string, IndexField> fields = bDocFields ? importer.GetDocumentFields() : importer.GetFolderFields();
            if (fields == null)
            {
                return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
            }
            foreach (XmlNode fieldNode in FieldNodesList)
            {
                string name = GetNameValueAttributes(fieldNode, "Name");
                IndexField field;
                if (fields.TryGetValue(name, out field))
                {
                    field.Value = GetNameValueAttributes(fieldNode, "Value");
                }
                else if (DoRejectMsgOnXMLMismatch(string.Format("Index field '{0}' doesn't exist", name), "Continue processing next index field"))
                {
                    return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
                }
            }
            return 0;
        }

        private int ExpectedBatchTotalHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bDocFields)
        {
            IDictionary<string, ExpectedBatchTotal> totals = importer.GetExpectedBatchTotals();
            if (totals == null)
            {
                return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
            }
            foreach (XmlNode fieldNode in FieldNodesList)
            {
                string name = GetNameValueAttributes(fieldNode, "Name");
                ExpectedBatchTotal total;
                int value;
                if (totals.TryGetValue(name, out total) && int.TryParse(GetNameValueAttributes(fieldNode, "Value"), out value))
                {
                    total.Value = value;
                }
                else if (DoRejectMsgOnXMLMismatch(string.Format("Expected batch total '{0}' doesn't exist or is no number", name), "Continue processing next expected total"))
                {
                    return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
                }
            }
            return 0;
        }
    }
}
