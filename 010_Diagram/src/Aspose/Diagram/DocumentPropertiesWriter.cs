/*
 * Writes one XML element of document-level properties through the given XmlStreamWriter. The
 * element holds two attributes with fixed string-table values, then two child elements with fixed
 * text. After those come the Template, Manager, Company and HyperlinkBase values taken from the
 * diagram's DocumentProps. The sequence ends by closing the element, writing a line break when
 * indenting is on, and flushing the writer.
 */
namespace Aspose.Diagram
{
	internal sealed class DocumentPropertiesWriter
	{
		internal DocumentPropertiesWriter(Diagram diagram, XmlStreamWriter writer)
		{
			this.diagram = diagram;
			this.writer = writer;
		}

		internal void WriteProperties()
		{
			DocumentProperties properties = this.diagram.DocumentProps;
			this.writer.WriteBoolLiteral(true);
			this.writer.StartElement(StringTable.GetString2(-231420478));
			this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231420461), null, StringTable.GetString2(-231420505));
			this.writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231388566), null, StringTable.GetString2(-231388573));
			this.writer.WriteElement(StringTable.GetString2(-231420809), StringTable.GetString2(-231388618));
			this.writer.WriteElement(StringTable.GetString2(-231420841), StringTable.GetString2(-231388644));
			// These values are passed as they stand. What an empty or null value produces is left
			// to WriteElement.
			this.writer.WriteElement(StringTable.GetString2(-231440315), properties.Template);
			this.writer.WriteElement(StringTable.GetString2(-231440345), properties.Manager);
			this.writer.WriteElement(StringTable.GetString2(-231420863), properties.Company);
			this.writer.WriteElement(StringTable.GetString2(-231440367), properties.HyperlinkBase);
			// Closes the element opened by StartElement. The calls between the two fix the order
			// of the children in the output.
			this.writer.EndEmptyOrFullElement();
			this.writer.WriteLineIfIndented();
			this.writer.Flush();
		}
		private Diagram diagram;
		private XmlStreamWriter writer;
	}
}
