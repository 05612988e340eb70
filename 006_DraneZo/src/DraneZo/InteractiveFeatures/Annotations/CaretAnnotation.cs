/*
 * Maps a caret markup annotation between its PDF dictionary and an XFDF caret element. WriteXml
 * emits the shared XFDF attributes, then fringe and symbol only when the dictionary holds RD and
 * Sy, then the shared child elements. ReadXml follows the same order and sets Frame and Symbol
 * only for attributes that are present. Frame and Symbol read and write RD and Sy directly, so
 * XFDF import and property access work on one dictionary.
 */
using System;
using System.Xml;

using PdfModel;
using DorroNix;
using PdfConversion;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Text annotation that represents editorial change (added or removed text) in markup.
	/// PDF 1.5
	/// </summary>
	public sealed class CaretAnnotation : MarkupAnnotation
	{
		#region Methods

		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("caret");
			WriteXfdfAttributes(xmlWriter);

			// The raw key is tested rather than Frame, because Frame returns Rectangle.Trivial for
			// a missing RD and would otherwise emit a fringe the dictionary does not have.
			if(this.GetEngineDictionary().ContainsKey("RD"))
			{
				xmlWriter.WriteAttributeString("fringe", this.Frame.ToString()); 
			}
			if(this.GetEngineDictionary().ContainsKey("Sy"))
			{
				xmlWriter.WriteAttributeString("symbol", CaretSymbolConverter.ToXfdfString(this.Symbol)); 
			}

			WriteXfdfElements(xmlWriter);

			xmlWriter.WriteEndElement();
		}

		internal override void ReadXml(XmlReader xmlReader)
		{
			ReadXfdfAttributes(xmlReader);

			if(xmlReader.MoveToAttribute("fringe"))
			{
				// The parsed rectangle goes through the Frame setter, which replaces RD with an
				// array built from it.
				this.Frame=Rectangle.Parse(xmlReader.GetAttribute("fringe"));
			}
			if(xmlReader.MoveToAttribute("symbol"))
			{
				this.Symbol=CaretSymbolConverter.FromString(xmlReader.GetAttribute("symbol"));
			}

			// Attributes are consumed first; the child elements are then collected by XfdfReader
			// and applied by the shared base logic.
			ReadXfdfElements(XfdfReader.GetElements(xmlReader));
		}

		#endregion Methods

		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		#endregion Visitor pattern

		#region Annotation Construction

		/// <summary>
		/// Construct annotation with desired Rectangle. PDF 1.5
		/// </summary>
		public CaretAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			// Only this constructor adds Subtype; the internal constructor wraps the given
			// dictionary and leaves its entries as they are.
			this.GetEngineDictionary().Add("Subtype", new PdfName("Caret"));
		}

		internal CaretAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc){}

		#endregion Annotation Construction

		#region Properties

		/// <summary>
		/// Rectangle that specifies the difference rectangle locations. <br /> 
		/// PDF 1.5
		/// </summary>
		public Rectangle Frame
		{
			get
			{
				try
				{
					// RD is read as four numbers in the order left, upper, right, lower, so [1 2 3
					// 4] yields Rectangle(1, 2, 3, 4).
					IPdfArray array=this.GetEngineDictionary()["RD"].GetArray();
					double left=array[0].GetNumber().DoubleValue();
					double upper=array[1].GetNumber().DoubleValue();
					double right=array[2].GetNumber().DoubleValue();
					double lower=array[3].GetNumber().DoubleValue();

					return new Rectangle(left, upper, right, lower);
				}
				catch(Exception)
				{
					// Any exception, such as from a missing RD, a short array or a non-numeric
					// element, yields Rectangle.Trivial instead of propagating.
					return Rectangle.Trivial;
				}
			}
			set
			{
				this.GetEngineDictionary()["RD"]=value.ToArray(this.GetEngineDictionary());
			}
		}

		/// <summary>
		/// Symbol used for rendering.
		/// </summary>
		public CaretSymbol Symbol
		{
			get
			{
				// The name stored under Sy is read through the helper and converted, so the
				// converter decides the result when Sy is absent.
				return CaretSymbolConverter.FromString(PdfDictionaryHelper.GetNameValue(this.GetEngineDictionary(), "Sy"));
			}
			set
			{
				this.GetEngineDictionary()["Sy"]=new PdfName(CaretSymbolConverter.ToPdfString(value));
			}
		}

		#endregion Properties
	}
}
