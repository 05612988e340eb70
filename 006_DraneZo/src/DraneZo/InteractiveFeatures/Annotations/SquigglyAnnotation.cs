/*
 * Squiggly text-markup annotation that sets Subtype to Squiggly and writes an XFDF squiggly
 * element with the shared attributes. Its quad points come from the base constructor, and it
 * builds no appearance itself.
 */
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public sealed class SquigglyAnnotation : TextMarkupAnnotation
	{
		internal override void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("squiggly");
			WriteXfdfAttributes(writer);
			WriteXfdfElements(writer);
			writer.WriteEndElement();
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal SquigglyAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document) : base(dictionary, document)
		{
		}

		public SquigglyAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			GetEngineDictionary().Add("Subtype", new DorroNix.PdfName("Squiggly"));
		}
	}
}
