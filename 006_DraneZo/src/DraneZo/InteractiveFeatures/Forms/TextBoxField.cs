/*
 * Implements a PDF text form field. Its properties read and write flag bits and the MaxLen entry
 * in the engine dictionary, and the Value setter cuts text to MaxLen. createAppearanceProgram
 * builds the normal appearance: it opens a Tx marked-content block and adds the base frame, then
 * either hands the value to a TextFlow (rich text path) or resolves a font, picks a size, splits
 * the text into lines with SplitLines, SplitWords and WrapWords, and places each line by alignment
 * or comb cells. AddImage rewrites a widget's appearance into an image push button. AddBarcode
 * replaces the drawn text with a barcode. FillAppearanceContents strips Tx blocks from existing
 * content.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing.Imaging;
using DraneZo.InteractiveFeatures.Annotations;
using DraneZo.InteractiveFeatures;
using SectionStreams;
using DorroNix;
using PdfModel;
using PdfOperators;
using PdfText;
using PdfFonts;
using PdfConversion;
using ns15;

namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Represents text field of a PDF form
    /// </summary>
    /// <example>
    /// <p>The following example demonstrates how to use TextBoxField.</p>
    /// <code lang="C#">
    /// DraneZo.Document doc = new DraneZo.Document(INPUT_DOCUMENT);
    /// TextBoxField tb = new TextBoxField(doc.Pages[1], new Rectangle(100, 100, 400, 200));
    /// AppearanceCharacteristics ac = tb.Characteristics;
    /// ac.BorderColor = System.Drawing.Color.Blue;
    /// ac.BackgroundColor = System.Drawing.Color.LightGray;
    /// tb.Border = new Border( tb );
    /// tb.DefaultAppearance = new DefaultAppearance("Helvetica", 14, System.Drawing.Color.Red);
    /// tb.Value = "My Input";
    /// doc.Form.Add( tb, 1 );
    /// doc.Save(OUTPUT_DOCUMENT);
    /// </code>
    /// </example>
	public class TextBoxField : Field
	{
		/// <summary>
		/// Holds MaxLen while no engine object exists; Initialize copies it into the dictionary
		/// once one does. -1 means no limit.
		/// </summary>
		private int maxLength = -1;
		/// <summary>
		/// The value held just before the latest assignment through the Value setter.
		/// </summary>
		private string previousValue = "";
		/// <summary>
		/// Only an in-memory switch. When set, createAppearanceProgram takes the TextFlow path, and
		/// RichTextBoxField forces justified text.
		/// </summary>
		private bool richTextEnabled;

        /// <summary>
        /// Checks the multiline attribute
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to use Multiline property of TextBoxField.</p>
        /// <code>
        /// TextBoxField tb = new TextBoxField( doc.Pages[0], new Rectangle( 220, 300, 320, 400 ));
        /// tb.Multiline = true;
        /// tb.Value = "This is a sample value";
        /// doc.Form.Add(tb);
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
		public bool Multiline
		{
			get
			{
				// 4096 is the Multiline bit (bit 13) of the PDF field flags.
				return ( WidgetAnnotation.GetFlags( GetEngineObject() ) & 4096 ) != 0;
			}

			set
			{
                SetFlag( 4096, value );
            }
		}

        /// <summary>
        /// Checks the Do Not Spell Check attribute
        /// </summary>
        /// <value></value>
		public bool SpellCheck
		{
			get
			{
				// 4194304 is the DoNotSpellCheck bit, so spell checking is reported as on when the
				// bit is clear.
				return ( WidgetAnnotation.GetFlags( GetEngineObject() ) & 4194304 ) == 0;
			}

			set
			{
                // The property is the inverse of the stored bit, so the setter writes the
                // negation.
                SetFlag(4194304, !value);
            }
		}

        /// <summary>
        /// Checks the Do Not Scroll attribute
        /// </summary>
        /// <value></value>
        public bool Scrollable
		{
			get
			{
                // 8388608 is the DoNotScroll bit, read inverted in the same way as SpellCheck.
                return ( WidgetAnnotation.GetFlags( GetEngineObject() ) & 8388608 ) == 0;
			}

			set
			{
                SetFlag(8388608, !value);
            }
		}

        /// <summary>
        /// Checks the Comb attribute
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to use ForceCombs property of TextBoxField.</p>
        /// <code>
        /// Document doc = new Document();
        /// DraneZo.Page page2 = doc.Pages.Add();
        /// TextBoxField field7 = new TextBoxField(page2, new Rectangle(20, 560, 580, 600));
        /// field7.BackgroundColor = System.Drawing.Color.Beige;
        /// field7.Border = new Border(field7, Color.Blue);
        /// field7.MaxLen = 17;
        /// field7.ForceCombs = true;
        /// field7.Value = "My ABCDEFGHIJKLMNOP";
        /// doc.Form.Add(field7);
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
        /// <returns></returns>
        public bool ForceCombs
		{
			get
			{
                // 16777216 is the Comb bit. It turns on the per-character cell layout in
                // createAppearanceProgram and AddCombText.
                return ( WidgetAnnotation.GetFlags( GetEngineObject() ) & 16777216 ) != 0;
			}
			set
			{
                SetFlag(16777216, value);
			}
		}

        /// <summary>
        /// Checks the max lenght field attribute
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to create a TextBoxField with maximum length.</p>
        /// <code>
        /// Document doc = new Document();
        /// DraneZo.Page page2 = doc.Pages.Add();
        /// TextBoxField field7 = new TextBoxField(page2, new Rectangle(20, 560, 580, 600));
        /// field7.BackgroundColor = System.Drawing.Color.Beige;
        /// field7.Border = new Border(field7, Color.Blue);
        /// field7.MaxLen = 17;
        /// field7.ForceCombs = true;
        /// field7.Value = "My ABCDEFGHIJKLMNOP";
        /// doc.Form.Add(field7);
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
		public int MaxLen
		{
			get
			{
                // Before the field is attached to a page there is no dictionary, so the pending
                // value is used. After that the dictionary entry wins, and -1 stands for a missing
                // entry.
                if ( GetEngineObject() == null )
				{
					return maxLength;
				}
                return PdfDictionaryHelper.smethod_6( GetEngineDictionary(), "MaxLen", -1 );
			}

			set
			{
                if ( GetEngineObject() == null )
				{
					maxLength = value;
				}
                else
				{
                    GetEngineDictionary().imethod_46("MaxLen", new PdfNumber( value ) );
				}
			}

		}

        /// <summary>
        /// Used by the comb layout. A MaxLen on the widget's own dictionary takes precedence over
        /// the field's, and -1 comes back when neither has one.
        /// </summary>
        private int GetMaxLen(Annotation annotation)
        {
            if (annotation.GetEngineDictionary().imethod_47("MaxLen"))
            {
                return PdfDictionaryHelper.smethod_6(annotation.GetEngineDictionary(), "MaxLen", -1);
            }
            else
            {
                return PdfDictionaryHelper.smethod_6(GetEngineDictionary(), "MaxLen", -1);
            }
        }

		internal TextBoxField( IAnnotationDictionary dictionary, Document document ) : base( dictionary, document )
		{
		}

		protected override void Initialize( Page page )
		{
			base.Initialize( page );

            GetEngineDictionary().imethod_50("FT", new PdfName("Tx"));

			// Writes a MaxLen that was set before the dictionary existed; the -1 default writes
			// nothing.
			if ( maxLength != -1 )
			{
                GetEngineDictionary().imethod_50("MaxLen", new PdfNumber(maxLength));
			}
            NotifyChanged();
            DraneZo.InteractiveFeatures.Annotations.Characteristics.EnsureMkDictionary(GetEngineObject());
		}

        /// <summary>
        /// Initializes a new instance of the DraneZo.InteractiveFeatures.Forms.TextBoxField class
        /// </summary>
		public TextBoxField()
		{
		}

        /// <summary>
        /// Initializes a new instance of the DraneZo.InteractiveFeatures.Forms.TextBoxField class
        /// </summary>
        /// <param name="page">Represents available pages in PDF document</param>
        /// <param name="rect">Coordinates of the field</param>
        /// <example>
        /// <p>The following example demonstrates how to create a new TextBoxField.</p>
        /// <code>
        /// Document doc = new Document();
        /// doc.Pages.Add();
        /// TextBoxField tb = new TextBoxField( doc.Pages[0], new Rectangle( 50, 300, 350, 425 ));
        /// Characteristics ac = tb.Characteristics;
        /// ac.BorderColor = Color.Blue;
        /// ac.BackgroundColor = Color.Yellow;
        /// tb.Border = new Border( tb );
        /// tb.DefaultAppearance = new DefaultAppearance( "Helv", 16, Color.Green );
        /// tb.Value = "Sample";
        /// doc.Form.Add( tb );
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
		public TextBoxField( Page page, Rectangle rect ) : base( page, rect )
		{
		}

		/// <summary>
		/// Any exception from the font metrics is swallowed and counts as width 0, so that text
		/// never triggers a wrap against a positive maxWidth.
		/// </summary>
		private double MeasureTextWidth( string text, IFontMetrics fontMetrics, double fontSize )
		{
			double result = 0;

			try
			{
				result = fontMetrics.imethod_61( text, fontSize );
			}
			catch
			{ }
			return result;
		}

		private bool IsLineBreakAt( string text, int index )
		{
			// Substring of length one at index, so this only tests whether the single character
			// there is CR or LF.
			if  ( ( ( text.Substring( index, "\r".Length ) != "\r" ) && ( text.Substring( index, "\n".Length ) != "\n" ) ) )
			{
				return false;
			}
			return true;
		}

		private bool ContainsSpace( string text )
		{
			return  ( text.IndexOf( " " ) != -1 );
		}

		/// <summary>
		/// A null builder, an empty builder or one holding only spaces all count as blank.
		/// </summary>
		private bool IsBlank( System.Text.StringBuilder builder )
		{
			if  ( builder == null )
			{
				return true;
			}

			for ( int i = 0; i < builder.Length; i++ ) 
			{
				if  ( builder[i] != ' ' ) 
				{
					return false;
				}
			}
            return true;
		}

		/// <summary>
		/// Splits on spaces and line breaks, with each line break becoming its own "\n" entry. Runs
		/// of spaces are kept as a prefix of the next word: "a  b\nc" gives "a", " b", "\n", "c".
		/// </summary>
		private IList SplitWords( string text )
		{
			IList words;
			System.Text.StringBuilder current;

			words = new ArrayList();
			current = null;
			foreach ( char character in text )
			{
				if  (character == ' ')
				{
					// A space seen while the current word is still blank is kept in the word
					// instead of ending it. This is what carries extra spaces into the following
					// word.
					if  (IsBlank(current))
					{
						if  ( current == null )
						{
							current = new System.Text.StringBuilder();
						}
						current.Append( character );
					}
					else
					{
						words.Add(current.ToString());
						current = null;
					}
				}
				else
				{
					if  (character == '\n' || character == '\r')
					{
						if  (current != null)
						{
							words.Add(current.ToString());
						}
						current = null;
						words.Add("\n");
					}
					else
					{
						if  (current == null)
						{
							current = new System.Text.StringBuilder();
						}
						current.Append(character);
					}
				}
			}
			if (current != null)
			{
				words.Add(current.ToString());
			}

			return words;
		}

		/// <summary>
		/// Greedy line filling. A word is added to the current line until the measured width of
		/// line plus word reaches maxWidth, and then the line is pushed. A single word wider than
		/// maxWidth is never split; it lands whole on a line of its own.
		/// </summary>
		private IList WrapWords( IList words, IFontMetrics fontMetrics, double fontSize, double maxWidth )
		{
			IList lines;
			string line;

			lines = new ArrayList();
			line = "";
			foreach ( string word in words )
			{
				// The current line is pushed even when it is empty, so two consecutive "\n" words
				// produce a blank line.
				if  ((word == "\n" || word == "\r") ||  ( this.MeasureTextWidth( line + word, fontMetrics, fontSize ) >= maxWidth ) )
				{
					lines.Add(line);
					line = "";
				}

				if  (   (word != "\r") && (word != "\n")   )
				{
					if ( !StringUtils.smethod_29(line) ) 
					{
						line = line + " ";
					}
					line = line + word;
				}
			}

			if ( !StringUtils.smethod_29(line) )
			{
				lines.Add(line);
			}
			return lines;
		}
		
		/// <summary>
		/// Turns text into drawable lines. CRLF and LFCR pairs become LF, and a maxWidth of -1
		/// returns the whole text as one line with no wrapping. Text without spaces is broken per
		/// character; text with spaces goes through SplitWords and WrapWords.
		/// </summary>
		private IList SplitLines( string text, IFontMetrics fontMetrics, double fontSize, double maxWidth )
		{
			string normalized = text.Replace("\r\n", "\n");
			normalized = normalized.Replace("\n\r", "\n");

			IList lines;
			int index;
			string line;

			lines = new ArrayList();
			if ( normalized != null )
			{
				if  (maxWidth == -1)
				{
					lines.Add(normalized);
					return lines;
				}
				
				// Per-character wrap. With characters 6 wide and maxWidth 20, "ABCD" reaches 24 at
				// D, so "ABC" is pushed and D starts the next line.
				if  (!ContainsSpace(normalized))
				{
					index = 0;
					line = "";
					while (index < normalized.Length)
					{
						char character = normalized[ index ];
						if  (IsLineBreakAt(normalized, index) ||  ( MeasureTextWidth( line + character, fontMetrics, fontSize ) >= maxWidth ) )
						{
							// Only non-empty lines are pushed, so consecutive line breaks in text
							// without spaces produce no blank lines.
							if  (line.Length > 0)
							{
								lines.Add(line);
							}
							line = "";
						}
						if  (character != '\r' && character != '\n')
						{
							line = line + character;
						}
						index++;
					}

					if  (line != "")
					{
						lines.Add(line);
					}
				}
				else
				{
					IList words;

					words = SplitWords( normalized );
					return WrapWords( words, fontMetrics, fontSize, maxWidth );
				}
			}
			return lines;
		}

		/// <summary>
		/// Binary search for the largest font size that fits, between 1 and 80% of the height. It
		/// stops once the interval is under 0.1 and returns the lower bound, so the result is 1
		/// even when nothing fits. For a height of 20 the interval starts at 15 and takes eight
		/// halvings.
		/// </summary>
		private double FitFontSize( string text, IFontMetrics fontMetrics, double width, double height )
		{
			double upper;
			double lower;
			double tolerance;
			double size;

			upper = height * 0.8;
			lower = 1;
			tolerance = 0.1;
			size = (upper + lower) / 2;
			while (upper - lower >= tolerance)
			{
				if  (this.Multiline)
				{
					IList lines;
					double totalHeight;

					lines = SplitLines( text, fontMetrics, size, width );
					// Multiline text fits when the wrapped line count times size times 1.52 stays
					// within the height.
					totalHeight = lines.Count * size * 1.52;
					if  (totalHeight > height)
					{
						upper = size;
					}
					else
					{
						lower = size;
					}
				}
				else
				{
					double textWidth;

					textWidth = fontMetrics.imethod_61( text, size );
					if  (textWidth > width)
					{
						upper = size;
					}
					else
					{
						lower = size;
					}
				}
				size = (upper + lower) / 2;
			}
			return lower;
		}

		protected internal override IList createAppearanceProgram( Annotation.AppearanceParameters parameters, Annotation annotation )
		{
			Rectangle rect;
			DefaultAppearance appearance;
			ArrayList operators;
			double borderWidth;
			System.Drawing.Color textColor;
			double fontSize;
			string fontName;
			double textWidth;

            // Layout uses the rotated rectangle, but comb cells and the width shrink below use the
            // unrotated Rect.
            rect = annotation.RotatedRect;

			appearance = this.DefaultAppearance;
			// A DA entry on the widget itself overrides the field's default appearance.
			if  (annotation.GetEngineDictionary().imethod_47("DA"))
			{
                appearance = new DefaultAppearance( annotation.GetEngineDictionary()["DA"] );
			}

			operators = new ArrayList();
			operators.Add(new Operator.BMC("Tx"));
			operators.Add(new Operator.GSave());
			// The base frame (background and border) is drawn inside the Tx block and the saved
			// graphics state, before any text.
			operators.AddRange(base.createAppearanceProgram(parameters, annotation));

            if  ( IsRichTextEnabled() )
			{
				TextFlow textFlow;
				double richFontSize;
				string richFontName;
				string richStyle;
				TextFlow.TextStyle textStyle;

                textFlow = new TextFlow(annotation, Multiline);
				// The size and font here come from the field's own DefaultAppearance, not from the
				// widget DA chosen above. A size of 0 and font Helv give
				// "text-align:justify;font-size:12pt;$font-resource:Helv".
				richFontSize = DefaultAppearance.FontSize;
				if  (richFontSize == 0)
				{
					richFontSize = 12;
				}
				richFontName = this.DefaultAppearance.FontName;
				richStyle = "text-align:justify;font-size:" + richFontSize + "pt";
				if  (!StringUtils.smethod_29(richFontName))
				{
                    richStyle = richStyle + ";$font-resource:" + richFontName;
				}

                textStyle = new TextFlow.TextStyle(richStyle);
                textFlow.method_2(Value, textStyle);
				
				operators.AddRange(textFlow.method_4());
				// EMC comes after GRestore here, the same order as the plain text path at
				// the end of this method.
				operators.Add(new Operator.GRestore());
				operators.Add(new Operator.EMC());

				return operators;
			}  
	
			borderWidth = 0;
			if  (this.Border != null)
			{
				borderWidth = this.Border.Width;
			}
			operators.Add(new Operator.BT());

			textColor = System.Drawing.Color.Black;
			// Default single-line size is two thirds of the height, for example 20 for a
			// 30-unit-high box. Multiline defaults to 12, and a non-zero DA size replaces either.
			fontSize = annotation.Rect.Height / 1.5;
			if  (this.Multiline)
			{
				fontSize = 12;
			}

			fontName = "Helv";
			textWidth = 0;

			if  (appearance != null)
			{
				if  (appearance.FontSize != 0)
				{
					fontSize = appearance.FontSize;
				}

				fontName = appearance.FontName;
				textColor = appearance.TextColor;
				if  (   (fontName == "") || (fontName == null)   )
				{
					fontName = "Helv";
				}
			}
		
			// A C entry in the field dictionary overrides the DA text color.
			if  (GetEngineDictionary().imethod_47("C"))
			{
				textColor = this.Color.ToRgb();
			}

			AppearanceDictionary states;

			states = annotation.States;
			object fontResources = states["N"].Resources.Fonts;

			IAnnotationDictionary fontDictionary = null;
			string resourceName = null;

			IPdfDictionary resources;

			// Resources of the normal appearance stream; every font name chosen below must resolve
			// in here.
			resources = states["N"].interface14_0.imethod_18()["Resources"].imethod_18();

			if  (resources.imethod_47("Font") && resources["Font"].imethod_18().imethod_47(fontName))
			{
				fontDictionary = resources["Font"].imethod_18()[fontName].imethod_22();
				resourceName = fontName;
			}

			IPdfDictionary defaultResources;
			IPdfDictionary defaultFonts;
			
			// Looks up the font in the form's default resources (DR). When DR has it, that font
			// replaces any local match and is copied into the appearance's Font dictionary.
			if  (this.ownerDocument.interface101_0.imethod_1().imethod_47() != null && this.ownerDocument.interface101_0.imethod_1().imethod_47().imethod_47("DR"))
			{
				defaultResources = this.ownerDocument.interface101_0.imethod_1().imethod_47()["DR"].imethod_18();
				if  (defaultResources.imethod_47("Font"))
				{
					defaultFonts = defaultResources["Font"].imethod_18();
					if  (defaultFonts.imethod_47(fontName))
					{
                        fontDictionary = defaultFonts[fontName].imethod_22();
						resourceName = fontName;
						if  (fontDictionary != null)
						{
							if  (!resources.imethod_47("Font"))
							{
								resources.imethod_46("Font", new PdfDictionary(resources));
							}

							IPdfDictionary fonts;
							string suffix;
							int index;

							fonts = resources["Font"].imethod_18();

							suffix = "";
							index = 0;
							// A same-named entry is reused only when its imethod_43 value equals
							// the DR font's. Otherwise the first free suffix is taken: "Helv" in
							// use by another font gives "Helv_1", then "Helv_2".
							bool alreadyPresent = fonts.imethod_47(fontName) && fonts[fontName].imethod_22() != null && fonts[fontName].imethod_22().imethod_43() == fontDictionary.imethod_43();
							if  (!alreadyPresent)
							{
								while (fonts.imethod_47(fontName + suffix))
								{
									index++;
									suffix = "_" + index;
								}
							}
							fontName = fontName + suffix;
							resourceName = fontName;
							fonts.imethod_46(fontName, fontDictionary);
						}
					}
				}
			}

			IResourceDictionary resourceDictionary;
			IDateValue encodedText;
			IFontMetrics fontMetrics;

			resourceDictionary = PdfObjectFactory.smethod_49(states["N"].interface14_0.imethod_18()["Resources"].imethod_18());
			encodedText = null;
			fontMetrics = null;
			if  ((this.Value != null))
			{
				PlainTextExtractor extractor;
				IFontSource[] fontSources;
				string plainText;

				// The stored value is passed through PlainTextExtractor, and its output is what
				// gets encoded, measured and drawn.
				extractor = new PlainTextExtractor();
				extractor.method_2(this.Value);

				plainText = extractor.method_1();
				// Font resolution falls back in three stages. The first uses the font dictionary
				// found above, the second tries the DA font name first as a font name and then as
				// a family, and the last uses the default resolver. Each later stage runs only
				// while encodedText or resourceName is still null.
				if  (fontDictionary != null && resourceName != null)
				{
					fontMetrics = PdfObjectFactory.smethod_110(fontDictionary);
					FontResolver.smethod_4(PdfDictionaryHelper.smethod_27(plainText), resourceDictionary, out encodedText, ref fontMetrics, ref resourceName);
				}
                if ((encodedText == null || resourceName == null))
				{
					if (appearance != null && appearance.FontName != null)
					{
						fontSources = new IFontSource[2];
						fontSources[0] = new FontNameFontSource(appearance.FontName);
						fontSources[1] = new FontFamilyFontSource(appearance.FontName);
						FontResolver.smethod_1(fontSources, PdfDictionaryHelper.smethod_27(plainText), resourceDictionary, FontLookupMode.Standard2, true, false, out encodedText, out fontMetrics, out resourceName);
					}
				}
                if ((encodedText == null || resourceName == null))
				{
					FontResolver.smethod_3(plainText, resourceDictionary, out encodedText, out fontMetrics, out resourceName);
				}

                // Scales a single line linearly so that it takes 80% of the width. At size 20, a
                // text width of 250 and a rect width of 200 give 12.8, and the text becomes 160
                // wide.
                if (!this.Multiline && Field.FitIntoRectangle)
                {
                    textWidth = fontMetrics.imethod_62(encodedText, fontSize);
                    if (textWidth > annotation.Rect.Width)
                    {
                        fontSize = fontSize * annotation.Rect.Width * 0.8 / textWidth;
                    }
				}

				// With no DA size, FitFontSize chooses the size inside the border on both sides
				// plus one unit of padding per side. This also overrides the shrink above.
				if  (   (appearance == null) || (appearance.FontSize == 0)   )
				{
					fontSize = FitFontSize(plainText, fontMetrics, rect.Width - borderWidth * 2 - 2, rect.Height - borderWidth * 2 - 2);
				}

				IList lines;
				double lineTop;
				double lineHeight;
				double previousX;
				HorizontalAlignment alignment;
        
				// Only multiline text wraps; single-line passes -1 and stays one line.
				lines = SplitLines(plainText, fontMetrics, fontSize, Multiline ? rect.Width - borderWidth * 2 - 2 : -1);
				lineTop = rect.Height;
				lineHeight = rect.Height;
				// Multiline text uses leading equal to the font size. When the box is taller than
				// two such lines, the leading becomes 1.32 times the size and the first line drops
				// by that leading over 2.5. Size 10 in a 100-high box gives leading 13.2 and
				// lineTop 94.72.
				if  (Multiline)
				{
					lineHeight = fontSize;
					if  (rect.Height > lineHeight * 2)
					{
						lineHeight = fontSize * 1.32;
                        lineTop -= lineHeight / 2.5;
					}
				}
				else
				{
                    // Unrotated single-line text is nudged up half a unit.
                    if (annotation.Characteristics.Rotate == 0)
					{
						lineTop += 0.5;
					}
				}
				previousX = 0;
				double previousY = 0;

				alignment = this.HorizontalAlignment;
				// A Q entry on the widget overrides the field's alignment.
				if  (annotation.GetEngineDictionary().imethod_47("Q"))
				{
					alignment = annotation.HorizontalAlignment;
				}
				foreach ( string line in lines )
				{
					double x;
					double y;
					double cellWidth;
									   
					x = 0;
					y = 0;
					cellWidth = 0;
					textWidth = MeasureTextWidth(line, fontMetrics, fontSize);

					int cellCount;

					// Comb layout splits the width inside the border into MaxLen cells. A missing
					// MaxLen (-1) gives a negative cell width, which sends the line to the
					// ordinary alignment below.
					if  (ForceCombs)
					{
						cellCount = GetMaxLen(annotation);
						cellWidth = (annotation.Rect.Width - borderWidth * 2) / cellCount;
						textWidth = cellWidth * line.Length;
					}
					if  (ForceCombs && cellWidth > 0)
					{
						switch (alignment)
						{
							case DraneZo.HorizontalAlignment.Left:
								x = borderWidth * 2;
								break;
							case DraneZo.HorizontalAlignment.Center:
                                // Integer division rounds the free cell count down. MaxLen 10, a
                                // 5-character line, 20-wide cells and border 1 give x = 2*20+1 =
                                // 41.
                                x = (GetMaxLen(annotation) - line.Length) / 2 * cellWidth + borderWidth;
								break;
							case DraneZo.HorizontalAlignment.Right:
                                x = (GetMaxLen(annotation) - line.Length) * cellWidth + borderWidth * 2;
								break;
						}
					}
					else
					{
						switch (alignment)
						{
							case DraneZo.HorizontalAlignment.Left:
								x = borderWidth * 2;
								break;
							case DraneZo.HorizontalAlignment.Center:
								x = (rect.Width - textWidth) / 2;
								break;
							case DraneZo.HorizontalAlignment.Right:
								x = rect.Width - borderWidth - textWidth;
								break;
						}
					}

					// Centers the font vertically in the line slot. A 30-high single-line box with
					// size 12 and border 1 gives 30.5-30+9+1 = 10.5.
					y = lineTop - lineHeight + (lineHeight - fontSize) / 2 + borderWidth;

					operators.Add(new Operator.SetRGBColor(textColor));
					operators.Add(new Operator.SelectFont(resourceName, fontSize));
					// Td moves relative to the start of the previous line, so deltas from the last
					// placed line are passed rather than absolute positions.
					operators.Add(new Operator.MoveTextPosition(x - previousX, y - previousY));
					if  (ForceCombs)
					{
						AddCombText(annotation, operators, line, fontMetrics, fontSize);
					}
					else
					{
						IDateValue lineText;

						fontMetrics.imethod_71(line, out lineText);
						operators.Add(new Operator.ShowText(-1, new FontOperand(lineText)));
					}
					previousX = x;
					previousY = y;
					lineTop -= lineHeight;
					// The line that crosses the bottom is still drawn; later lines are dropped.
					if  (lineTop < 0)
					{
						break;
					}
				}
			}
			operators.Add(new Operator.ET());
			operators.Add(new Operator.GRestore());
			operators.Add(new Operator.EMC());
			
			return operators;
		}
		
		/// <summary>
		/// Draws each character centered in its own cell. Without a MaxLen there is one cell per
		/// character, and characters past the cell count are not drawn.
		/// </summary>
		private void AddCombText( Annotation annotation, ArrayList operators, string text, IFontMetrics fontMetrics, double fontSize )
		{
			int cellCount;
			double cellWidth;
			double offset;
			cellCount = GetMaxLen(annotation);
			if  (cellCount < 0)
			{
				cellCount = text.Length;
			}

			double annotationBorderWidth = annotation.Border != null ? annotation.Border.Width : 0;
			cellWidth = (annotation.Rect.Width - annotationBorderWidth * 2) / cellCount;

			double fieldBorderWidth = this.Border != null ? this.Border.Width : 0;
			double previousX = fieldBorderWidth;
			// The move by the border width is cancelled by starting previousX at that width, so
			// character i ends at (cellWidth - charWidth)/2 + i*cellWidth from the line start.
			// With 20-wide cells and 8-wide glyphs that gives 6, 26, and so on.
			operators.Add(new Operator.MoveTextPosition(fieldBorderWidth, 0));
			offset = 0;
			for (int i = 0; i < cellCount; i++)
			{
				if  (i >= text.Length)
				{
					break;
				}
				string character = text.Substring(i, 1);
				double characterWidth = MeasureTextWidth(character, fontMetrics, fontSize);
				double x = (cellWidth - characterWidth) / 2 + offset;
				IDateValue encodedCharacter;

				fontMetrics.imethod_71(character, out encodedCharacter);
				operators.Add(new Operator.MoveTextPosition(x - previousX, 0));
				previousX = x;
				operators.Add(new Operator.ShowText(-1, new FontOperand(encodedCharacter)));
				offset += cellWidth;
			}
		}

	    /// <summary>
	    /// Gets or sets value of the field
	    /// </summary>
	    /// <example>
	    /// <p>The following example demonstrates how to use Value of a TextBoxField.</p>
	    /// <code>
	    /// TextBoxField tb = new TextBoxField( doc.Pages[0], new Rectangle( 220, 300, 320, 400 ));
	    /// tb.Multiline = true;
	    /// tb.Value = "This is a sample value";
	    /// doc.Form.Add(tb);
	    /// doc.Save(OUTPUT_DOCUMENT);
	    ///</code>
	    /// </example>
		public override string Value
		{
			get
			{
				return base.Value;
			}
			set
			{
                this.previousValue = base.Value;
                // With MaxLen 5, "abcdefg" becomes "abcde", and shorter values pass unchanged.
                // RichTextBoxField reaches this setter through base.Value with its extracted plain
                // text, so the cut applies to that text, not to the markup.
                if ( value != null && MaxLen != -1 )
				{
					int i = MaxLen;
					if  (value.Length < i)
					{
						i = value.Length;
					}
					value = value.Substring(0, i);
				}
				base.Value = value;
			}

		}

		/// <summary>
		/// Adds <paramref = "image" /> to TextBoxField
		/// </summary>
		/// <param name = "image"></param>
		/// <example>
        /// <p>The following example demonstrates how to add an image to teh PDF form.</p>
		/// 	<code>
		/// 		<![CDATA[
		/// 			Document doc=new Document();
		/// 			Page page=doc.Pages.Add();
		/// 			TextBoxField textBoxField=new TextBoxField(page, new Rectangle(10, 20, 110, 50));
		/// 			textBoxField.BackgroundColor = Color.LightGray;
		/// 			Image image=Image.FromFile("input.png");
		/// 			textBoxField.AddImage(image);
		/// 			doc.Form.Add(textBoxField);
		/// 		]]>
		/// 	</code>
		/// </example>
		public void AddImage( System.Drawing.Image image )
		{
            // A field with Kids gets the image on every widget; otherwise the field acts as its
            // own single widget.
            if (GetEngineDictionary().imethod_47("Kids"))
            {
                foreach (WidgetAnnotation widget in this)
                {
                    this.ApplyImage(widget, image);
                }
            }
            else
            {
                this.ApplyImage(this, image);
            }
		}

        /// <summary>
        /// Add teh barcode field
        /// </summary>
        /// <param name="code"></param>
		public void AddBarcode( string code )
		{
            // The value is assigned first. Then every ShowText operator is deleted from the normal
            // appearance, and the barcode is drawn into that same form before the field is made
            // read-only.
            Value = code;
            AppearanceDictionary appearance = Appearance;
            XForm form;
            form = appearance["N"];

            OperatorSelector selector;
            selector = new OperatorSelector(new Operator.ShowText());

            form.Contents.Accept(selector);
            form.Contents.Delete(selector.Selected as ArrayList);

            BarcodeRenderer renderer;
            renderer = new BarcodeRenderer(code);
            renderer.method_2(form);

            ReadOnly = true;
		}

		private void ApplyImage( Annotation annotation, System.Drawing.Image image )
		{
			AppearanceDictionary appearance;
			XForm form;
			appearance = annotation.Appearance;
			// Replaces the normal appearance with an empty form that will hold only the image
			// drawing.
			form = CreateAppearanceForm("N", annotation);
			form.Contents.Clear();
			MemoryStream stream;
			stream = new MemoryStream();
			image.Save(stream, ImageFormat.Png);
			stream.Seek(0, SeekOrigin.Begin);

			int imageIndex;

			// The image is read back at the old count plus one, the position the newly added image
			// takes in that one-based collection.
			imageIndex = form.Resources.Images.Count + 1;
            GetEngineDictionary().imethod_51("V");
			form.Resources.Images.Add(stream);

			string imageName;
			imageName = form.Resources.Images[imageIndex].Name;

			double width;
			double height;
			width = image.Width;
			height = image.Height;

			double margin;
			double ratio;

			// The margin is 2 units, or the widget border width when that is larger.
			margin = 2;

            if (annotation.Border != null && margin < annotation.Border.Width)
			{
                margin = annotation.Border.Width;
			}

			ratio = height / width;

			// Scales to fill the width, then to the height if that is too tall. A 200x100 image in
			// a 104x40 rect gives 100x50, then 72x36.
			width = annotation.Rect.Width - 2 * margin;
			height = width * ratio;

			if  (height > annotation.Rect.Height - 2 * margin)
			{
                height = annotation.Rect.Height - 2 * margin;
				width = height / image.Height * image.Width;
			}

			OperatorCollection contents;
			contents = form.Contents;
			// The image space is a unit square, so the matrix scales it to the computed size and
			// centers it. The 72x36 case is offset by 16 and 2.
			contents.Add(new Operator[] { new Operator.GSave(), new Operator.ConcatenateMatrix(width, 0, 0, height, (annotation.Rect.Width - width) / 2, (annotation.Rect.Height - height) / 2), new Operator.Do(imageName), new Operator.GRestore() });

			GetEngineDictionary().imethod_46("FT", new PdfName("Btn"));
			// 65536 is the Pushbutton flag, so together with FT Btn the field becomes a push
			// button.
			GetEngineDictionary().imethod_46("Ff", new PdfNumber(65536));
            
			if  (annotation.GetEngineDictionary().imethod_47("MK"))
			{
				IPdfDictionary characteristics;
				IPdfDictionary iconFit;
				characteristics = annotation.GetEngineDictionary()["MK"].imethod_18();
				characteristics.imethod_46("I", form.interface14_0);
                characteristics.imethod_46("TP", new PdfNumber(1));
                
                iconFit = new PdfDictionary(characteristics);
                // In IF, FB true fits the icon to the full bounds and S P scales it
                // proportionally.
                iconFit.imethod_46("FB", new PdfBoolean(true));
                iconFit.imethod_46("S", new PdfName("P"));

				characteristics.imethod_46("IF", iconFit);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool IsRichTextEnabled()
		{
			return this.richTextEnabled;
		}

		[System.Runtime.CompilerServices.SpecialName]
        internal void SetRichTextEnabled(bool enabled)
		{
			this.richTextEnabled = enabled;
		}

		/// <summary>
		/// Deletes each Tx marked-content block from its BMC through the matching EMC, nested
		/// operators included. The stack pairs every EMC with its BMC so that only the EMC closing
		/// the Tx block ends the removal.
		/// </summary>
		internal override void FillAppearanceContents(OperatorCollection contents)
		{
			ArrayList removed;
			Stack markedContent;
			Operator textBlock;
			removed = new ArrayList();
			markedContent = new Stack();
			textBlock = null;
			foreach (Operator op in contents)
			{
				if  (textBlock != null)
				{
					// Runs before the EMC check, so the closing EMC of the block is removed as
					// well.
					removed.Add(op);
				}
				if  (op is Operator.BMC)
				{
					markedContent.Push(op);
					if  (textBlock == null)
					{
						Operator.BMC bmc = (Operator.BMC) op;
						if  ( bmc.vmethod_1().Count > 0 && bmc.vmethod_1()[ 0 ] is NamedOperand && ( bmc.vmethod_1()[ 0 ] as NamedOperand ).imethod_4() is IPdfDestinationName && ((( bmc.vmethod_1()[ 0 ] as NamedOperand ).imethod_4()  as IPdfDestinationName) ).ToString() == "Tx")
						{
							textBlock = bmc;
							removed.Add(textBlock);
						}
					}
				}
				else
				{
					if  (op is Operator.EMC && markedContent.Pop() == textBlock)
					{
						textBlock = null;
					}
				}
			}
			contents.Delete(removed);
		}
	}
}
