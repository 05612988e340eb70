/*
 * Writes the label collection as a standalone clbl:labelList XML document with one clbl:label
 * element per label, using the attribute names the reader parses.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXML
{
	class SensitivityLabelWriter : EntryWriter
	{
		SensitivityLabelCollection _labels;
		internal SensitivityLabelWriter(SensitivityLabelCollection labels)
		{
			_labels = labels;
		}

		internal override void Write(Xml.XmlTextWriter writer)
		{
			writer.WriteStartDocument(true);
			writer.WriteStartElement("clbl:labelList");
			// The prefix is declared by hand as an xmlns attribute because element names are
			// written with the prefix already included.
			writer.WriteAttributeString("xmlns:clbl", "http://schemas.microsoft.com/office/2020/mipLabelMetadata");
			foreach (var label in _labels)
			{
				WriteClassificationLabelToXml(writer, label);
			}
			writer.WriteEndElement();
			writer.WriteEndDocument();
		}

		private static void WriteClassificationLabelToXml(Xml.XmlTextWriter writer, SensitivityLabel label)
		{
			writer.WriteStartElement("clbl:label");
			writer.WriteAttributeString("id", label._Id);
			// Booleans are written as "1" or "0", and method as Standard or Privileged, matching
			// how the reader maps them back.
			writer.WriteAttributeString("enabled", label._Enabled ? "1" : "0");
			writer.WriteAttributeString("method", label._MethodType == SensitivityLabelAssignmentType.Standard ? "Standard" : "Privileged");
			writer.WriteAttributeString("siteId", label._SiteId);
			// Content bits are written as a plain integer, which the reader casts back to the mark
			// type.
			writer.WriteAttributeString("contentBits", PalFormatter.IntToStr((int)label._ContentBits));
			writer.WriteAttributeString("removed", label._Removed ? "1" : "0");

			writer.WriteEndElement();
		}
	}
}
