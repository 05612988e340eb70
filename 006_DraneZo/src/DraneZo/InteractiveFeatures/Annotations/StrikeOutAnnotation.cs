/*
 * Strike-out text-markup annotation that sets Subtype to StrikeOut and writes an XFDF strikeout
 * element with the shared attributes. Its quad points come from the base constructor, and it
 * builds no appearance itself.
 */
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public sealed class StrikeOutAnnotation : TextMarkupAnnotation
	{
		internal override void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("strikeout");
			WriteXfdfAttributes(writer);
			WriteXfdfElements(writer);
			writer.WriteEndElement();
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal StrikeOutAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document) : base(dictionary, document)
		{
		}

		public StrikeOutAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			GetEngineDictionary().Add("Subtype", new DorroNix.PdfName("StrikeOut"));
		}
	}
}
