using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Specifies each header and footer to be placed on any page.
	/// </summary>
	/// <example>
	/// The example shows how to add text in header and footer.
	/// <code>
	/// using System;
	/// using DraneZo;
	/// using DraneZo.Text;
	/// using System.Drawing;
	/// 
	/// class HeaderFooterAdd{
	/// 
	/// static void Main(string[] args){
	///            
	/// ConnectPdf();
	/// 
	/// }
	/// 
	/// public static void ConnectPdf(){
	/// //load input PDF file
	/// Document pdfDocument = new Document();
	/// Page page = pdfDocument.Pages.Add();
	/// 
	/// //create Text Fragment
	/// TextFragment textFragmentHeader = new TextFragment("Sample Header");
	///  
	/// // Set Text position
	/// textFragmentHeader.Position = new Position(100, 800);
	///  
	/// // Create text builder object
	/// TextBuilder textBuilderHeader = new TextBuilder(page);
	///  
	/// // Append text fragment
	/// textBuilderHeader.AppendText(textFragmentHeader);
	///  
	/// // Create header object
	/// Header headerTwo = new Header();
	///  
	/// TextFragment scopeText=new TextFragment("Document");
	/// scopeText.TextState.ForegroundColor=Color.Blue;
	///  
	/// headerTwo.Paragraphs.Add(scopeText);
	/// TextFragment textFragment2 = new TextFragment(" has at least a 50% chance of being filed");
	///  
	/// // Add text fragment to new paragraphs object of header
	/// headerTwo.Paragraphs.Add(textFragment2);
	///  
	/// // Set margin for created header
	/// headerTwo.Margin.Top = 30;
	///  
	/// // Add header object to PDF pages
	/// page.Header = headerTwo;
	///            
	/// //create Text Fragment
	/// TextFragment textFragmentFoter = new TextFragment("Sample Foter");
	///  
	/// // Set Text position
	/// textFragmentFoter.Position = new Position(100, 200);
	///  
	/// // Create text builder object
	/// TextBuilder textBuilderFoter = new TextBuilder(page);
	///  
	/// // Append text fragment
	/// textBuilderFoter.AppendText(textFragmentFoter);
	///  
	/// // Create footer object
	/// Footer footer = new Footer();
	///  
	/// // Create text fragment for footer
	/// TextFragment textFragment3 = new TextFragment("Document has at least a 50% chance of being filled");
	///  
	/// // Set the text fragment to dark gray color
	/// textFragment3.TextState.ForegroundColor = System.Drawing.Color.DarkGray;
	///  
	/// // Add text to header paragraphs
	/// footer.Paragraphs.Add(textFragment3);
	///  
	/// // Create text fragment
	/// TextFragment textFragment4 = new TextFragment("The financial crisis describe what they are like.");
	///  
	/// // Set the text segment font size
	/// textFragment4.TextState.FontSize = 13;
	///  
	/// // Set the text fragment font color
	/// textFragment4.TextState.ForegroundColor = System.Drawing.Color.DarkRed;
	///  
	/// // Add paragraphs to footer
	/// footer.Paragraphs.Add(textFragment4);
	///  
	/// // Set the margin from footer
	/// footer.Margin.Bottom = 30;
	///  
	/// // Add the header to pages
	/// page.Footer = footer;
	///  
	/// // Set the PDF file name with path
	/// string outputPdf = "Your Output File Path";
	///  
	/// // Save PDF with preferred options
	/// pdfDocument.Save(outputPdf);
	///            
	///  
	/// }
	/// 
	/// }
	/// </code>
	/// </example>
	public sealed class HeaderFooter : System.ICloneable
	{
		private MarginInfo margin;
		private bool isClipExtraContent;
		private bool isVisible;
		private double offsetTop;
		private double offsetLeft;
		private double offsetRight;
		private Paragraphs defaultParagraphs;
		private Paragraphs evenPageParagraphs;
		private double spacing;
		private Paragraphs paragraphs;
		private List<Rectangle> clipRectangles;
		private HyperlinkAnnotator renderer;
		
		/// <summary>
		/// Constructs a HeaderFooter instance.
		/// </summary>
		public HeaderFooter()
		{
			// Every paragraph collection and the clip list start non-null, so CloneParagraphs,
			// Clone and WriteXml enumerate them without null checks. The margin stays null until
			// Margin is first read.
			this.SetDefaultParagraphs(new Paragraphs());
			this.SetEvenPageParagraphs(new Paragraphs());
			this.Paragraphs = new Paragraphs();
			this.SetClipRectangles(new List<Rectangle>());
		}

		/// <summary>
		/// Indicates whether all page content will be clipped against the footer or header borders.
		/// </summary>
        public bool IsClipExtraContent
        {
            get { return isClipExtraContent; }
			set { isClipExtraContent = value; }
        }

		internal bool IsVisible()
        {
            return isVisible;
        }

		internal void SetIsVisible(bool value)
        {
            isVisible = value;
        }

		internal double GetOffsetTop()
        {
            return offsetTop;
        }

		internal void SetOffsetTop(double value)
        {
            offsetTop = value;
        }

		internal double GetOffsetLeft()
        {
            return offsetLeft;
        }

		internal void SetOffsetLeft(double value)
        {
            offsetLeft = value;
        }

		internal double GetOffsetRight()
        {
            return offsetRight;
        }

		internal void SetOffsetRight(double value)
        {
            offsetRight = value;
        }

		internal Paragraphs GetDefaultParagraphs()
        {
            return defaultParagraphs;
        }

		internal void SetDefaultParagraphs(Paragraphs value)
        {
            defaultParagraphs = value;
        }

		internal Paragraphs GetEvenPageParagraphs()
        {
            return evenPageParagraphs;
        }

		internal void SetEvenPageParagraphs(Paragraphs value)
        {
            evenPageParagraphs = value;
        }

		internal double GetSpacing()
        {
            return spacing;
        }

		internal void SetSpacing(double value)
        {
            spacing = value;
        }

		internal Paragraphs CloneParagraphs(bool isHeader)
		{
			// isHeader selects a clone of the even-page collection, and false selects a clone of
			// the default collection. Items from Paragraphs are appended as the same objects, so
			// afterwards they belong to two collections.
			var result = isHeader ? (GetEvenPageParagraphs().Clone() as Paragraphs) : (this.GetDefaultParagraphs().Clone() as Paragraphs);

			foreach (var paragraph in this.Paragraphs)
			{
				result.Add(paragraph);
			}

			return result;
		}

		internal List<Rectangle> GetClipRectangles()
        {
            return clipRectangles;
        }

		internal void SetClipRectangles(List<Rectangle> value)
        {
            clipRectangles = value;
        }

		/// <summary>
		/// WriteXml treats left and right of 90 with top and bottom of 0 as the default and writes
		/// no margin element for it. Keep these values and that check in step.
		/// </summary>
		internal static MarginInfo CreateDefaultMargin()
        {
            return new MarginInfo() { Left = 90, Right = 90 };
        }

		/// <summary>
		/// Gets or sets the margin for the <see cref="Header"/> or <see cref="Footer"/> instance.
		/// </summary>
		public MarginInfo Margin
		{
			get
			{
				// Reading Margin creates and stores the default margin, so the getter never
				// returns null. Merely reading it makes this instance hold its own margin.
				if (this.margin == null) {this.margin = CreateDefaultMargin();}
				return margin;
			}
			set
			{
				margin = value;
			}
		}

		/// <summary>
		/// Gets or sets a paragraphs collection representing footer's or header's content.
		/// </summary>
		public Paragraphs Paragraphs
		{
			get { return paragraphs; }
			set { paragraphs = value; }
		}

		internal HyperlinkAnnotator GetRenderer()
        {
            return renderer;
        }

		internal void SetRenderer(HyperlinkAnnotator value)
        {
            renderer = value;
        }

		/// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
		public object Clone()
		{
			HeaderFooter result = new HeaderFooter();
			// The private field is checked instead of the property, so an unread margin is not
			// materialized here. The copy then creates its own default when it is first read.
			if (this.margin != null)
			{
				result.Margin = this.margin.Clone() as MarginInfo;
			}

			foreach (var item in this.Paragraphs)
			{
				BaseParagraph par = item;
				// Text fragments are cloned. Any other paragraph is added as the same object, so
				// the copy and the original share it.
				if (par is DraneZo.Text.TextFragment)
				{
					result.Paragraphs.Add((par as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
				}
				else
				{
					result.Paragraphs.Add(par);
				}
			}

			// Default paragraphs are copied with the same rule, cloning text fragments and sharing
			// everything else. The even-page collection and the clip rectangles of the copy start
			// empty.
			foreach (var item in GetDefaultParagraphs())
			{
				if (item is DraneZo.Text.TextFragment)
				{
					result.GetDefaultParagraphs().Add((item as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
				}
				else
				{
					result.GetDefaultParagraphs().Add(item);
				}
			}

			result.SetOffsetLeft(this.GetOffsetLeft());
            result.IsClipExtraContent = this.IsClipExtraContent;
			result.SetIsVisible(this.IsVisible());
			return result;
		}
        
		internal object ResolveField(string className)
		{
			var paragraphs = this.Paragraphs;
			return Document.hdmk(className, paragraphs);
		}

		internal void WriteXml(XmlTextWriter writer)
		{
			// Reading Margin here creates the default margin if none exists yet. The element is
			// written only when some side differs from the default values.
			if (this.Margin.Top != 0.0 || this.Margin.Bottom != 0.0 || this.Margin.Left != 90.0 || this.Margin.Right != 90.0)
			{
				writer.WriteStartElement(StringTable3.fnyf(-1480413367));
				this.Margin.WriteNonZeroAttributes(writer);
				writer.WriteEndElement();
			}

			foreach (var par in this.Paragraphs)
			{
				// Paragraphs are written in collection order, and ReadXml adds them back in the
				// order it meets them.
				par.__n920d6e999ce4192dbd022a92(writer);
			}
		}

		internal void ReadXml(XmlReader reader)
		{
			bool skipRead = false;

			// Once a paragraph has read itself, the reader already sits on the node that follows.
			// skipRead then makes the next pass handle that node without calling Read, which would
			// otherwise skip it.
			while (skipRead || reader.Read())
			{
				skipRead = false;
				switch (reader.NodeType)
				{
					case XmlNodeType.EndElement:
						skipRead = false;

						// Only the end of one of these two elements stops reading. Other end
						// elements are passed over. If the input ends first, Read returns false
						// and the method returns without error.
						if (reader.Name == StringTable3.fnyf(-1479881503) || reader.Name == StringTable3.fnyf(-1479881492))
						{
							return;
						}
						break;
					case XmlNodeType.Element:
						if (reader.Name == StringTable3.fnyf(-1480413367))
						{
							// A margin element replaces the whole margin. Sides it omits keep
							// plain MarginInfo values, not the left and right of 90 from
							// CreateDefaultMargin.
							MarginInfo mi = new MarginInfo();
							mi.ReadAttributes(reader);
							this.margin = mi;
						}
						else
						{
							// Any other element name is taken as a paragraph type. Paragraphs are
							// appended to the existing ones, so reading into a non-empty instance
							// adds to its content.
							var paragraph = HyperlinkAnnotator.dyfq(reader.Name);
							paragraph.__ncd58e76837dcdfce0d4d5db6(reader);
							this.Paragraphs.Add(paragraph);
							skipRead = true;
						}
						break;
				}
			}
		}
    }
}
