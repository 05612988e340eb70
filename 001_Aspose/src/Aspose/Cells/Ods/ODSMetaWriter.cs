/*
 * Writes the OpenDocument metadata part for a workbook export: a document-meta root that declares
 * the office, xlink, dc, meta and ooo namespaces and the export's ODF version, followed by one
 * office:meta block. Write picks which block to produce. Chart metadata holds only the generator
 * name, while workbook metadata maps built-in properties to dc and meta elements and custom
 * properties to user-defined entries. Each writing method stores its writer in the xmlWriter field
 * first, and the private WriteCustom reaches the current stream through that field, so WriteCustom
 * only works after one of those methods has run.
 */
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Properties;
using Aspose.Cells.Drawing;
using Aspose.Cells.GB.General;


using Aspose.Cells.Xml;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Util;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;

using System;
namespace Aspose.Cells.Ods
{
	internal class ODSMetaWriter
	{
		[CXXRawPointerMember]
		private ODSDataExpWorkbook m_expWorkbook;
		[CXXRawPointerMember]
		private Workbook m_workbook;
		[CXXRawPointerMember]
		private XmlTextWriter xmlWriter;
		internal ODSMetaWriter(ODSDataExpWorkbook expWorkbook)
		{
			m_expWorkbook = expWorkbook;
			// The workbook is read from the export wrapper once here, so both meta variants take
			// their properties from this same instance.
			m_workbook = expWorkbook.Workbook;

		}

        internal void Write(XmlTextWriter xmlWriter, bool isChartMeta)
        {
            this.xmlWriter = xmlWriter;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("office:document-meta");
            
            xmlWriter.WriteAttributeString("xmlns", "office", null, "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            
            xmlWriter.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
            
            xmlWriter.WriteAttributeString("xmlns", "dc", null, "http://purl.org/dc/elements/1.1/");
            
            xmlWriter.WriteAttributeString("xmlns", "meta", null, "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            
            xmlWriter.WriteAttributeString("xmlns", "ooo", null, "http://openoffice.org/2004/office");
            
            xmlWriter.WriteAttributeString("office", "version", null, m_expWorkbook.OdfVersion);	
            if (isChartMeta)
            {
                WriteChartMeta(xmlWriter);
            }
            else
            {
                WriteOfficeMeta(xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
        }

        /// <summary>
        /// Writes only the office:meta element and not the document wrapper, so it can also be
        /// called inside a document opened elsewhere.
        /// </summary>
        internal void WriteChartMeta(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            this.xmlWriter = writer;
            xmlWriter.WriteStartElement("office:meta");
            BuiltInDocumentPropertyCollection builtin = m_workbook.BuiltInDocumentProperties;
            if (!StringHelper.IsEmpty(builtin.NameOfApplication))
            {
                xmlWriter.WriteElementString("meta:generator", builtin.NameOfApplication);
            }
            xmlWriter.WriteEndElement();
        }


		internal void WriteOfficeMeta(XmlTextWriter writer)
		{
			this.xmlWriter = writer;
			xmlWriter.WriteStartElement("office:meta");
			BuiltInDocumentPropertyCollection builtin = m_workbook.BuiltInDocumentProperties;
			// Text properties are written only when non-empty, so a blank title produces no
			// dc:title element at all.
			if (!StringHelper.IsEmpty(builtin.NameOfApplication))
			{
				xmlWriter.WriteElementString("meta:generator", builtin.NameOfApplication);
			}
			if (!StringHelper.IsEmpty(builtin.Author))
			{
				xmlWriter.WriteElementString("meta:initial-creator", builtin.Author);
			}
			if (!StringHelper.IsEmpty(builtin.Subject))
			{
				xmlWriter.WriteElementString("dc:subject", builtin.Subject);
			}
			if (!StringHelper.IsEmpty(builtin.Keywords))
			{
				xmlWriter.WriteElementString("meta:keyword", builtin.Keywords);
			}
			if (!StringHelper.IsEmpty(builtin.Title))
			{
				xmlWriter.WriteElementString("dc:title", builtin.Title);
			}
			if (!StringHelper.IsEmpty(builtin.Comments))
			{
				xmlWriter.WriteElementString("dc:description", builtin.Comments);
			}
			// Dates depend on whether the named property exists, not on its value, and are written
			// through ToUTCString from the universal-time variants.
			if (builtin.Contains("CreateTime"))
			{
				xmlWriter.WriteElementString("meta:creation-date", FormattingHelper.ToUTCString(builtin.CreatedUniversalTime));
			}
			if (builtin.Contains("LastSavedTime"))
			{
				xmlWriter.WriteElementString("dc:date", FormattingHelper.ToUTCString(builtin.LastSavedUniversalTime));
			}
			if (builtin.Contains("LastPrinted"))
			{
				xmlWriter.WriteElementString("meta:print-date", FormattingHelper.ToUTCString(builtin.LastPrintedUniversalTime));
			}
			CustomDocumentPropertyCollection custom = m_workbook.CustomDocumentProperties;
			int i=0;
			int j = custom.Count;
			for (i = 0; i < j; i++)
			{
				DocumentProperty q = custom[i];
                // The two editing statistics are kept among the custom properties but are written
                // as standard elements. A custom property named editing-cycles becomes
                // meta:editing-cycles holding its ToString text, while every other name becomes
                // meta:user-defined.
                switch (q.Name)
                {
                    case "editing-duration":
                    case "editing-cycles":
                        xmlWriter.WriteElementString("meta:" + q.Name, q.ToString());
                        break;
                    default:
                        WriteCustom(q);
                        break;
                }
			}
			xmlWriter.WriteEndElement();
		}
		private void WriteCustom(DocumentProperty p)
		{
			xmlWriter.WriteStartElement("meta:user-defined");
			xmlWriter.WriteAttributeString("meta:name", p.Name);

            string valueType = null;
            string strValue = null;

			// Double and Number share the float type; any type not listed gets no value-type
			// attribute and is written as plain ToString text.
			switch(p.Type)
			{
				case PropertyType.Double:
				case PropertyType.Number:
                    valueType = "float";
                    strValue = p.ToString();
					break;
				case PropertyType.Boolean:
					// Lowercasing the enum name gives boolean; Value is cast to bool, so a value
					// of any other type throws InvalidCastException.
					valueType = PropertyType.Boolean.ToString().ToLower();
                    strValue = ((bool)p.Value) ? "true" : "false";
					break;
				case PropertyType.DateTime:
					valueType = "date";
                    DateTime t = (DateTime)p.Value;
                    // The invariant culture keeps digits and separators fixed; the format keeps
                    // whole seconds and drops fractions and any offset or Kind information.
                    strValue = t.ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
					break;

				default:
					strValue = p.ToString();
					break;
			}
			if (valueType != null)
			{
				xmlWriter.WriteAttributeString("meta:value-type", valueType);
			}
			xmlWriter.WriteString(strValue);
			xmlWriter.WriteEndElement();
		}
	}
}
