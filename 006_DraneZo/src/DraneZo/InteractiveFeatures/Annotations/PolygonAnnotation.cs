/*
 * Represents a closed polygon markup annotation that differs from the polyline class only in its
 * Subtype and XFDF element names. The public constructor passes the vertices to the shared base
 * and tags the dictionary as Polygon. WriteXml wraps the base's shared attributes and elements in
 * a polygon element, and reading is inherited.
 */
using System.Xml;

using PdfModel;
using DorroNix;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Closed polygon annotation
	/// PDF 1.5
	/// </summary>
	public sealed class PolygonAnnotation : PolyAnnotation
	{
		#region Methods

		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("polygon");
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
		internal PolygonAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc){}

		public PolygonAnnotation(Page page, Rectangle rect, Point[] vertices) : base(page, rect, vertices)
		{
			// Subtype is added after the base constructor has stored the vertices.
			this.GetEngineDictionary().Add("Subtype", new PdfName("Polygon"));
		}
		#endregion Annotation Construction
	}
}
