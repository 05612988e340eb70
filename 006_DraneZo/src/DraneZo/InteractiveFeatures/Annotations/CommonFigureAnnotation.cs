using PdfModel;
using ns5;
using DorroNix;
using PdfConversion;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents abstract parent class for square and circle annotations.
	/// </summary>
	public abstract class CommonFigureAnnotation : MarkupAnnotation
	{
		internal CommonFigureAnnotation(IAnnotationDictionary annotationDictionary, Document document) : base(annotationDictionary, document)
		{
		}

		/// <summary>
		/// Crates new instance of this class.
		/// </summary>
		/// <param name="page">Parent page of annotation.</param>
		/// <param name="rect">Rectangle of drawing area for annotation.</param> 
		protected CommonFigureAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
		}

		/// <summary>
		/// Writes to XFDF element "popup" all attributes of this instance.
		/// </summary>
		/// <param name="writer">Specified XmlWriter object.</param>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			base.WriteXfdfAttributes (writer);
			if (this.GetEngineDictionary().imethod_47("BS"))
			{		
				this.Border.method_2(writer);
			}
			if (this.GetEngineDictionary().imethod_47("IC"))
			{
				writer.WriteAttributeString("interior-color", this.InteriorColor.ToString());
			}
			if (this.GetEngineDictionary().imethod_47("RD"))
			{
				// The fringe is written with Frame.ToString and read back with Rectangle.Parse, so
				// the two formats must stay in step.
				writer.WriteAttributeString("fringe", this.Frame.ToString());
			}
		}

		/// <summary>
		/// Gets from XFDF element "popup" all attributes of this instance. 
		/// </summary>
		/// <param name="reader">Specified XmlReader object.</param>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes (reader);

			// Border is always replaced, even when no border attributes are present.
			this.Border = new Border(this);
			this.Border.method_3(reader);

			if (reader.MoveToAttribute("interior-color"))
			{
				this.InteriorColor = Color.Parse(reader.GetAttribute("interior-color"));
			}
			if (reader.MoveToAttribute("fringe"))
			{
				this.Frame = Rectangle.Parse(reader.GetAttribute("fringe"));	
			}
		}

		/// <summary>
		/// Square and circle both read through here. Each supplies only its own WriteXml.
		/// </summary>
		internal override void ReadXml(XmlReader reader)
		{
			this.ReadXfdfAttributes(reader);

			this.ReadXfdfElements(XfdfReader.GetElements(reader));
		}

		/// <summary>
		/// Gets or sets color of interior.
		/// </summary>
		public Color InteriorColor
		{
			get
			{
				if (this.GetEngineDictionary().imethod_47("IC"))
				{
					IPdfArray arr = this.GetEngineDictionary().imethod_43("IC").imethod_19();
					double[] data = new double[arr.imethod_39()];
					for (int i = 0; i < arr.imethod_39(); i++)
					{
						data[i] = arr[i].imethod_24().imethod_41();
					}
					return new Color(data);
				}
				return null;
			}
			set
			{
				IPdfArray arr = new PdfArray(this.GetEngineDictionary());

				foreach (double val in value.Data)
				{
					arr.imethod_40(new PdfNumber(val));
				}
				this.GetEngineDictionary().imethod_46("IC", arr);
			}
		}
		/// <summary>
		/// Gets or sets rectangle for the border of line.
		/// </summary>
		public DraneZo.Rectangle Frame
		{
			get
			{
				if (this.GetEngineObject() != null) 
				{
					// Frame is null only without an engine object. An RD that is absent or not
					// exactly four numbers reads as Rectangle.Trivial.
					IList coords = PdfDictionaryHelper.smethod_3(this.GetEngineDictionary(), "RD");
					if (coords != null && coords.Count == 4 && coords[0] is PdfNumber && coords[1] is PdfNumber && coords[2] is PdfNumber && coords[3] is PdfNumber) 
					{
						return new DraneZo.Rectangle(PdfNumber.smethod_0(coords[0] as PdfNumber), PdfNumber.smethod_0(coords[1] as PdfNumber), PdfNumber.smethod_0(coords[2] as PdfNumber), PdfNumber.smethod_0(coords[3] as PdfNumber));
					}
					return Rectangle.Trivial;
				}
				return null;
			}
			set
			{
				this.GetEngineDictionary().imethod_46("RD", value.method_1(this.GetEngineDictionary()));
			}
		}
	}
}
