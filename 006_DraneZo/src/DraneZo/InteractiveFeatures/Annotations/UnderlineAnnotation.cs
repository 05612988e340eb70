/*
 * Underline text-markup annotation that sets Subtype to Underline and writes an XFDF underline
 * element with the shared attributes. Its quad points come from the base constructor, and it
 * builds no appearance itself.
 */
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public sealed class UnderlineAnnotation : TextMarkupAnnotation
	{
		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("underline");
			WriteXfdfAttributes(writer);
			WriteXfdfElements(writer);
			writer.WriteEndElement();
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal UnderlineAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document) : base(dictionary, document)
		{
		}

		public UnderlineAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			GetEngineDictionary().Add("Subtype", new DorroNix.PdfName("Underline"));
		}
	}
}
