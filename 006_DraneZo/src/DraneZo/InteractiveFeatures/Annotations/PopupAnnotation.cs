using PdfModel;
using ns5;
using DorroNix;
using PdfConversion;
using System.Drawing;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents annotation that displays text in a pop-up window for entering and editing.
	/// </summary>
	public sealed class PopupAnnotation : Annotation
	{
		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("popup");
			this.WriteXfdfAttributes(writer);
			// The "open" attribute is written only when the dictionary holds an Open entry. An
			// absent entry therefore stays absent after a round trip and does not turn into "no".
			if (this.GetEngineDictionary().imethod_47("Open"))
			{
				writer.WriteAttributeString("open", this.Open ? "yes" : "no");
			}
			writer.WriteEndElement();
		}
		internal override void ReadXml(XmlReader reader)
		{
			this.ReadXfdfAttributes(reader);
			if (reader.MoveToAttribute("open"))
			{
				// Any value other than the exact string "yes" reads as closed.
				this.Open = (reader.GetAttribute("open") == "yes");
			}
			// The attributes are read before ReadStartElement, because reading the start element
			// moves the reader past them.
			reader.ReadStartElement("popup");
		}

		/// <summary>
		/// Gets or sets a value indicating whether the pop-up annotation’s state is open or closed.
		/// </summary>
		public bool Open
		{
			get
			{
				// An absent Open entry reads as false, which means closed.
				return PdfDictionaryHelper.smethod_8(this.GetEngineDictionary(), "Open", false);
			}
			set
			{
				this.GetEngineDictionary().imethod_46("Open", new PdfBoolean(value));
			}
		}

		/// <summary>
		/// Accepts annotation visitor.
		/// </summary>
		/// <param name="visitor">AnnotationSelector object.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal PopupAnnotation(IAnnotationDictionary annotationDictionary, Document document) : base(annotationDictionary, document)
		{
		}
		/// <summary>
		/// Crates new instance of this class.
		/// </summary>
		/// <param name="page">Parent page of annotation.</param>
		/// <param name="rect">Rectangle for annotation..</param>
		/// <remarks>PopupAnnotation is not parented automatically by any other annotation.
		/// You should set it to the parent annotation - for example TextAnnotation,
		/// because it changes appearance of his parent object. </remarks>
		public PopupAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			// The subtype is set only here. The internal constructor wraps an existing dictionary
			// and leaves its Subtype unchanged.
			this.GetEngineDictionary().imethod_50("Subtype", new PdfName("Popup"));
		}
	}
}
