using PdfModel;
using DorroNix;
using PdfConversion;
using System;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents annotation that displays a single straight line.
	/// </summary>
	/// <remarks>
	/// The following example shows how to add to document and XFDF parsing.
	/// <example>
	/// <code>
	/// // Loading document
	/// Document doc = new Document(stream);
	/// Page page = doc.Pages[1];
	/// LineAnnotation las = new LineAnnotation(page, 
	///    new Rectangle(400, 400, 600, 600), new Point(500D,400D), new Point(500D, 600D));
	/// // Adding annotation to document
	/// page.Annotations.Add(las);
	/// // Saving document
	/// doc.Save(@"lineAnnotation1.pdf");
	///
	/// // Saving to XFDF
	/// page.Annotations.Save(System.Console.Out);
	///
	/// // Loading document
	/// doc = new Document(@"lineAnnotation1.pdf");
	/// page = doc.Pages[1];
	///
	/// // Reading from XFDF
	/// XmlTextReader reader = new XmlTextReader("Console.xml");
	/// reader.WhitespaceHandling = WhitespaceHandling.None;
	/// reader.MoveToContent();
	/// page.Annotations.Sync(reader);
	/// </code>
	/// </example>
	/// </remarks>
	public sealed class LineAnnotation : MarkupAnnotation
	{
		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("line");
			this.WriteXfdfAttributes(writer);
			// The L entry is required. A line without coordinates cannot be written.
			if (!this.GetEngineDictionary().imethod_47("L"))
				throw new ApplicationException(Annotation.message1);
			// Invariant culture keeps the decimal separator a dot, so the comma stays the x,y
			// separator, for example "500,400". ReadXml splits on that comma.
			writer.WriteAttributeString("start", string.Format(this.invariantCulture, "{0},{1}", this.Starting.X, this.Starting.Y));
			writer.WriteAttributeString("end", string.Format(this.invariantCulture, "{0},{1}", this.Ending.X, this.Ending.Y));
			// When LE exists, head and tail are always written together.
			if (this.GetEngineDictionary().imethod_47("LE"))
			{
				writer.WriteAttributeString("head", LineEndingConverter.smethod_0(this.StartingStyle));
				writer.WriteAttributeString("tail", LineEndingConverter.smethod_0(this.EndingStyle));
			}

			if (this.GetEngineDictionary().imethod_47("IC"))
			{
				writer.WriteAttributeString("interior-color", this.InteriorColor.ToString());
			}
			if (this.GetEngineDictionary().imethod_47("LL"))
			{
				// Leader values use invariant culture to match the parsing in ReadXml.
				writer.WriteAttributeString("leaderLength", this.LeaderLine.ToString(this.invariantCulture));
			}
			if (this.GetEngineDictionary().imethod_47("LLE"))
			{
				writer.WriteAttributeString("leaderExtend", this.LeaderLineExtension.ToString(this.invariantCulture));
			}
			if (this.GetEngineDictionary().imethod_47("Cap"))
			{
				writer.WriteAttributeString("caption", this.ShowCaption ? "yes" : "no");
			}
			if (this.GetEngineDictionary().imethod_47("IT"))
			{
				writer.WriteAttributeString("intent", LineIntentConverter.smethod_1(this.Intent));
			}
			if (this.GetEngineDictionary().imethod_47("LLO"))
			{
				writer.WriteAttributeString("leader-offset", this.LeaderLineOffset.ToString(this.invariantCulture));
			}
			if (this.GetEngineDictionary().imethod_47("CP"))
			{
				writer.WriteAttributeString("caption-style", CaptionPositionConverter.smethod_0(this.CaptionPosition));
			}
			if (this.GetEngineDictionary().imethod_47("CO"))
			{				
				writer.WriteAttributeString("caption-offset-h", this.CaptionOffset.X.ToString(this.invariantCulture));
				writer.WriteAttributeString("caption-offset-v", this.CaptionOffset.Y.ToString(this.invariantCulture));
			}
			if (this.GetEngineDictionary().imethod_47("BS"))
			{		
				this.Border.method_2(writer);
			}

			this.WriteXfdfElements(writer);

			writer.WriteEndElement();
		}
		internal override void ReadXml(XmlReader reader)
		{
			this.ReadXfdfAttributes(reader);

			if (reader.MoveToAttribute("start"))
			{
				// The value is expected as "x,y". A value without a comma throws
				// IndexOutOfRangeException.
				string[] ss = reader.GetAttribute("start").Split(',');
				double x = double.Parse(ss[0], this.invariantCulture);
				double y = double.Parse(ss[1], this.invariantCulture);	
				this.Starting = new Point(x, y);
			}
			if (reader.MoveToAttribute("end"))
			{
				string[] ss = reader.GetAttribute("end").Split(',');
				double x = double.Parse(ss[0], this.invariantCulture);
				double y = double.Parse(ss[1], this.invariantCulture);
				this.Ending = new Point(x, y);
			}
			if (reader.MoveToAttribute("head"))
			{
				this.StartingStyle = LineEndingConverter.smethod_1(reader.GetAttribute("head"));
			}
			if (reader.MoveToAttribute("tail"))
			{
				this.EndingStyle = LineEndingConverter.smethod_1(reader.GetAttribute("tail"));
			}

			if (reader.MoveToAttribute("interior-color"))
			{
				this.InteriorColor = Color.Parse(reader.GetAttribute("interior-color"));
			}
			if (reader.MoveToAttribute("leaderLength"))
			{
				this.LeaderLine = double.Parse(reader.GetAttribute("leaderLength"), this.invariantCulture);
			}
			if (reader.MoveToAttribute("leaderExtend"))
			{
				this.LeaderLineExtension = double.Parse(reader.GetAttribute("leaderExtend"), this.invariantCulture);
			}
			if (reader.MoveToAttribute("caption"))
			{
				// Any value other than "yes" reads as false.
				this.ShowCaption = (reader.GetAttribute("caption") == "yes" ? true : false);
			}
			if(reader.MoveToAttribute("intent"))
			{
				this.Intent = LineIntentConverter.smethod_2(reader.GetAttribute("intent"));
			}
			if (reader.MoveToAttribute("leader-offset"))
			{
				this.LeaderLineOffset = double.Parse(reader.GetAttribute("leader-offset"), this.invariantCulture);
			}
			if (reader.MoveToAttribute("caption-style"))
			{
				this.CaptionPosition = CaptionPositionConverter.smethod_1(reader.GetAttribute("caption-style"));	
			}
			// The caption offset is applied only when both the horizontal and vertical attributes
			// are present.
			if (reader.MoveToAttribute("caption-offset-h") && reader.MoveToAttribute("caption-offset-v"))
			{
				double x = double.Parse(reader.GetAttribute("caption-offset-h"), System.Globalization.CultureInfo.InvariantCulture);
				double y = double.Parse(reader.GetAttribute("caption-offset-v"), System.Globalization.CultureInfo.InvariantCulture);
				this.CaptionOffset = new Point(x, y);
			}

			// Border is always replaced by one built from the attributes, even when the element
			// has no border attributes.
			this.Border = new Border(this);
			this.Border.method_3(reader);

			this.ReadXfdfElements(XfdfReader.GetElements(reader));
		}
		/// <summary>
		/// Gets or sets start point of line.
		/// </summary>
		public Point Starting
		{
			get
			{
				try
				{
					// A missing, short or non-numeric L array reads as Point.Trivial instead of
					// throwing.
					IPdfArray arr = this.GetEngineDictionary().imethod_43("L").imethod_19();
					return new Point(arr[0].imethod_24().imethod_41(), arr[1].imethod_24().imethod_41());
				}
				catch (Exception)
				{
					return Point.Trivial;
				}
			}
			set
			{
				// L holds four numbers [x1 y1 x2 y2]. Setting one end rebuilds the array from the
				// current value of the other end. For example, L [0 0 10 10] with Starting = (5,5)
				// becomes [5 5 10 10].
				IPdfArray arr = new PdfArray(this.GetEngineObject());
				arr.imethod_40(new PdfNumber(value.X));
				arr.imethod_40(new PdfNumber(value.Y));
				arr.imethod_40(new PdfNumber(this.Ending.X));
				arr.imethod_40(new PdfNumber(this.Ending.Y));
				this.GetEngineDictionary().imethod_46("L", arr);
			}
		}
		/// <summary>
		/// Gets or sets statring style of line.
		/// </summary>
		public LineEnding StartingStyle
		{
			get
			{
				try
				{
					// Slot 0 of LE holds the starting style and slot 1 the ending style. A missing
					// LE reads as None.
					IPdfArray arr = this.GetEngineDictionary().imethod_43("LE").imethod_19();
					return LineEndingConverter.smethod_1(arr[0].imethod_17().ToString());
				}
				catch (Exception)
				{
					return LineEnding.None;
				}
			}
			set
			{
				IPdfArray arr;
				if (this.GetEngineDictionary().imethod_47("LE"))
				{
					arr = this.GetEngineDictionary().imethod_43("LE").imethod_19();
					// An existing LE array must hold exactly two entries, otherwise the setter
					// throws.
					if (arr.imethod_39() != 2)
						throw new ApplicationException("Invalid internal array");
				}
				else
				{
					// When LE is missing, both slots are created as "None", so the style not being
					// set keeps that placeholder.
					arr = new PdfArray(this.GetEngineDictionary());
					arr.imethod_40(new PdfName("None"));
					arr.imethod_40(new PdfName("None"));
					this.GetEngineDictionary().imethod_46("LE", arr);
				}
				arr.imethod_44(0);
				arr.imethod_42(new PdfName(LineEndingConverter.smethod_0(value)), 0);
			}

		}
		/// <summary>
		/// Gets or sets ending point of line.
		/// </summary>
		public Point Ending
		{
			get
			{
				try
				{
					IPdfArray arr = this.GetEngineDictionary().imethod_43("L").imethod_19();
					return new Point(arr[2].imethod_24().imethod_41(), arr[3].imethod_24().imethod_41());
				}
				catch (Exception)
				{
					return Point.Trivial;
				}
			}
			set
			{
				IPdfArray arr = new PdfArray(this.GetEngineObject());
				arr.imethod_40(new PdfNumber(this.Starting.X));
				arr.imethod_40(new PdfNumber(this.Starting.Y));
				arr.imethod_40(new PdfNumber(value.X));
				arr.imethod_40(new PdfNumber(value.Y));
				this.GetEngineDictionary().imethod_46("L", arr);
			}
		}
		/// <summary>
		/// Gets or sets ending style of line.
		/// </summary>
		public LineEnding EndingStyle
		{
			get
			{
				try
				{
					IPdfArray arr = this.GetEngineDictionary().imethod_43("LE").imethod_19();
					return LineEndingConverter.smethod_1(arr[1].imethod_17().ToString());
				}
				catch (Exception)
				{
					return LineEnding.None;
				}
			}
			set
			{
				IPdfArray arr;
				if (this.GetEngineDictionary().imethod_47("LE"))
				{
					arr = this.GetEngineDictionary().imethod_43("LE").imethod_19();
					if (arr.imethod_39() != 2)
						throw new ApplicationException("Invalid internal array");
				}
				else
				{
					arr = new PdfArray(this.GetEngineDictionary());
					arr.imethod_40(new PdfName("None"));
					arr.imethod_40(new PdfName("None"));
					this.GetEngineDictionary().imethod_46("LE", arr);
				}
				arr.imethod_44(1);
				arr.imethod_42(new PdfName(LineEndingConverter.smethod_0(value)), 1);
			}

		}
		/// <summary>
		/// Gets or sets color of endings.
		/// </summary>
		public Color InteriorColor
		{
			get
			{
				if (this.GetEngineDictionary().imethod_47("IC"))
				{
					// An absent IC entry returns null. WriteXml calls ToString only when IC is
					// present.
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
				// The value must not be null. Its Data components become the IC array in order.
				IPdfArray arr = new PdfArray(this.GetEngineDictionary());

				foreach (double val in value.Data)
				{
					arr.imethod_40(new PdfNumber(val));
				}
				this.GetEngineDictionary().imethod_46("IC", arr);				
			}
		}
		/// <summary>
		/// Gets or sets length of leader lines.
		/// </summary>
		public double LeaderLine
		{
			get
			{
				try
				{
					// A missing or non-numeric LL entry reads as 0.
					return this.GetEngineDictionary().imethod_43("LL").imethod_24().imethod_41();
				}
				catch (Exception)
				{
					return 0.0D;
				}
			}
			set
			{
				this.GetEngineDictionary().imethod_46("LL", new PdfNumber(value));
			}
		}
		/// <summary>
		/// Gets or sets length of leader line extension.
		/// </summary>
		public double LeaderLineExtension
		{
			get
			{
				return PdfDictionaryHelper.smethod_7(this.GetEngineDictionary(), "LLE", 0.0D);
			}
			set
			{
				this.GetEngineDictionary().imethod_46("LLE", new PdfNumber(value));
			}
		}
		/// <summary>
		/// Gets or sets value indicating whether the annotation’s caption, as specified by 
		/// the Contents entry, is shown as part of the line.
		/// </summary>
		public bool ShowCaption
		{
			get
			{
				return PdfDictionaryHelper.smethod_8(this.GetEngineDictionary(), "Cap", false);
			}
			set
			{
				this.GetEngineDictionary().imethod_46("Cap", new PdfBoolean(value));
			}
		}
		/// <summary>
		/// Gets or sets a non-negative number representing the length of the leader line 
		/// offset, which shall be the distance from each endpoint of the line 
		/// to the corresponding end of the leader lines. Default value: 0.
		/// </summary>
		public double LeaderLineOffset
		{
			get
			{
				return PdfDictionaryHelper.smethod_7(this.GetEngineDictionary(), "LLO", 0.0D);
			}
			set
			{
				this.GetEngineDictionary().imethod_46("LLO", new PdfNumber(value));
			}
		}
		/// <summary>
		/// Gets or sets shift of caption from his default position. Default value: 0.
		/// </summary>
		public Point CaptionOffset
		{
			get
			{
				try
				{
					// A missing or short CO array reads as Point.Trivial.
					IPdfArray arr = this.GetEngineDictionary().imethod_43("CO").imethod_19();
					return new Point(arr[0].imethod_24().imethod_41(), arr[1].imethod_24().imethod_41());
                }
				catch (Exception)
				{
					return Point.Trivial;
				}
			}
			set
			{
				IPdfArray arr = new PdfArray(this.GetEngineDictionary());
				arr.imethod_40(new PdfNumber(value.X));
				arr.imethod_40(new PdfNumber(value.Y));
				this.GetEngineDictionary().imethod_46("CO", arr);
			}
		}
		/// <summary>
		/// Gets or sets caption position. Default value: Inline.
		/// </summary>
		public CaptionPosition CaptionPosition
		{
			get
			{
				return CaptionPositionConverter.smethod_1(PdfDictionaryHelper.smethod_1(this.GetEngineDictionary(), "CP"));
			}
			set
			{
				this.GetEngineDictionary().imethod_46("CP", new PdfName(CaptionPositionConverter.smethod_0(value)));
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

		
		internal LineAnnotation(IAnnotationDictionary annotationDictionary, Document document) : base(annotationDictionary, document)
		{
		}
		/// <summary>
		/// Crates new Instance of this class.
		/// </summary>
		/// <param name="page">Parent page of annotation.</param>
		/// <param name="rect">Rectangle for annotation.</param>
		/// <param name="start">Starting point of line.</param>
		/// <param name="end">Ending point of line.</param>
		/// <remarks>
		/// After creation of instance,
		/// you must initialize StartingStyle,EndingStyle and Border properties,
		/// otherwise this properties will be initialized with default values.
		/// </remarks>
		public LineAnnotation(Page page, Rectangle rect, Point start, Point end) : base(page, rect)
		{

			// Starting is set before Ending. Ending's setter reads Starting back, so the second
			// assignment completes the four-number L array.
			this.GetEngineDictionary().imethod_50("Subtype", new PdfName("Line"));
			this.Starting = start;
			this.Ending = end;
		}
        /// <summary>
        /// Gets or sets the intent of the line annotation.Default value: Line.
        /// </summary>
        public LineIntent Intent
        {
            get
            {
                return LineIntentConverter.smethod_2(PdfDictionaryHelper.smethod_1(this.GetEngineDictionary(), "IT"));
            }
            set
            {
                // Setting Line neither writes IT nor removes an existing IT entry, so an earlier
                // intent stays in the dictionary.
                if (value == LineIntent.Line) return;
                this.GetEngineDictionary().imethod_46("IT", new PdfName(LineIntentConverter.smethod_0(value)));
            }
        }

	}
}
