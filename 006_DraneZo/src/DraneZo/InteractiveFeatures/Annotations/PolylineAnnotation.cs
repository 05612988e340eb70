/*
 * Represents an open polyline markup annotation built on the same base as the polygon class. The
 * public constructor hands the vertices to the base and tags the dictionary as PolyLine. WriteXml
 * wraps the shared attributes and elements in a polyline element, and reading is inherited.
 */
using System.Xml;

using PdfModel;
using DorroNix;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Polyline annotation <p>
	/// PDF 1.5
	/// </summary>
	public sealed class PolylineAnnotation : PolyAnnotation
	{
		#region Methods

		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("polyline");
			WriteXfdfAttributes(xmlWriter);

			WriteXfdfElements(xmlWriter);
			
			xmlWriter.WriteEndElement();
		}

		#endregion Methods

		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}
		#endregion Visitor pattern

		#region Annotation Construction
		internal PolylineAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc){}

		public PolylineAnnotation(Page page, Rectangle rect, Point[] vertices) : base(page, rect, vertices)
		{
			// The PDF name is PolyLine with a capital L, while the XFDF element written above is
			// lowercase polyline.
			this.GetEngineDictionary().Add("Subtype", new PdfName("PolyLine"));
		}
		#endregion Annotation Construction
	}
}
