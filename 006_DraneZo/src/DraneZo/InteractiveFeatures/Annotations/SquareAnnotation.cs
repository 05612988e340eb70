using PdfModel;
using DorroNix;
using PdfConversion;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents annotation that displays a rectangle.
	/// </summary>
	/// <remarks>
	/// To draw a shape Pdf specification suggests that you use 
	/// combination of annotation and own stream which contains 
	/// operations of drawing. In this case you must add this object in document Resources.
	/// </remarks>
	public sealed class SquareAnnotation : CommonFigureAnnotation
	{
		internal override void WriteXml(XmlWriter writer)
		{
			// The body comes entirely from the CommonFigureAnnotation attributes and the shared
			// XFDF elements. ReadXml is inherited from there.
			writer.WriteStartElement("square");
			this.WriteXfdfAttributes(writer);
			this.WriteXfdfElements(writer);
			writer.WriteEndElement();
		}
	
		internal SquareAnnotation(IAnnotationDictionary annotationDictionary, Document document) : base(annotationDictionary, document)
		{
		}

		/// <summary>
		/// Accepts annotation visitor.
		/// </summary>
		/// <param name="visitor">AnnotationSelector object.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		
		/// <summary>
		/// Crates new instance of this class.
		/// </summary>
		/// <param name="page">Parent page of annotation.</param>
		/// <param name="rect">Rrectangle for annotation.</param>
		public SquareAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			// Square is set only by the public constructor. The internal one keeps the Subtype of
			// the wrapped dictionary.
			this.GetEngineDictionary().imethod_50("Subtype", new PdfName("Square"));
		}
	}
}
