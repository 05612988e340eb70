using Aspose.Diagram;
using Color = GalnoRas.Watermark.Watermarks.Color;

namespace GalnoRas.Watermark.Contents.Diagram
{
    /// <summary>
    /// Diagram header and footer properties page.
    /// </summary>
    public class DiagramHeaderFooter
    {
        /// <summary>
        /// Wraps the document header and footer. All values are read from and written to it
        /// directly.
        /// </summary>
        private HeaderFooter headerFooter;
        private DiagramHeaderFooterFont font;

        /// <summary>
        /// The font wrapper is created once here and shares the underlying font object.
        /// </summary>
        internal DiagramHeaderFooter(HeaderFooter d)
        {
            SetUnderlyingInstance(d);
            SetFont(new DiagramHeaderFooterFont(d.HeaderFooterFont));
        }

        internal HeaderFooter GetHeaderFooter()
        {
            return headerFooter;
        }

        private void SetUnderlyingInstance(HeaderFooter header)
        {
            headerFooter = header;
        }

        /// <summary>
        /// Gets or sets the string presented in left section of page header.
        /// </summary>
        public string HeaderLeft
        {
            get => GetHeaderFooter().HeaderLeft;
            set
            {
                // Text setters validate through the registry before writing. The margin and colour
                // setters below do not.
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().HeaderLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets the string presented in center section of page header.
        /// </summary>
        public string HeaderCenter
        {
            get => GetHeaderFooter().HeaderCenter;
            set
            {
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().HeaderCenter = value;
            }
        }

        /// <summary>
        /// Gets or sets the string presented in right section of page header.
        /// </summary>
        public string HeaderRight
        {
            get => GetHeaderFooter().HeaderRight;
            set
            {
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().HeaderRight = value;
            }
        }

        /// <summary>
        /// Gets or sets the string presented in left section of page footer.
        /// </summary>
        public string FooterLeft
        {
            get => GetHeaderFooter().FooterLeft;
            set
            {
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().FooterLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets the string presented in center section of page footer.
        /// </summary>
        public string FooterCenter
        {
            get => GetHeaderFooter().FooterCenter;
            set
            {
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().FooterCenter = value;
            }
        }

        /// <summary>
        /// Gets or sets the string presented in right section of page footer.
        /// </summary>
        public string FooterRight
        {
            get => GetHeaderFooter().FooterRight;
            set
            {
                ContentWatermarkRegistry.Validate();

                GetHeaderFooter().FooterRight = value;
            }
        }

        /// <summary>
        /// Gets or sets the distance between the top of the header text and top of the page in page units.
        /// </summary>
        public double HeaderMargin
        {
            // Stored in diagram units and exposed in pixels. The setter converts back, so a round
            // trip may differ slightly after conversion.
            get => UnitConverter.ConvertDiagramCoordinatesToPixels(GetHeaderFooter().HeaderMargin.Value);
            set => GetHeaderFooter().HeaderMargin.Value = UnitConverter.ConvertPixelsToDiagramCoordinates(value);
        }

        /// <summary>
        /// Gets or sets the distance between the bottom of the footer text and bottom of the page in page units.
        /// </summary>
        public double FooterMargin
        {
            get => UnitConverter.ConvertDiagramCoordinatesToPixels(GetHeaderFooter().FooterMargin.Value);
            set => GetHeaderFooter().FooterMargin.Value = UnitConverter.ConvertPixelsToDiagramCoordinates(value);
        }

        /// <summary>
        /// Gets or sets the color of the header and footer text.
        /// </summary>
        public Color TextColor
        {
            get => ColorConverter.ToWatermarkColor(GetHeaderFooter().HeaderFooterColor);
            set => GetHeaderFooter().HeaderFooterColor = ColorConverter.ToDiagramColor(value);
        }

        /// <summary>
        /// Gets font settings.
        /// </summary>
        public DiagramHeaderFooterFont Font
        {
            get
            {
                return font;
            }
        }

        private void SetFont(DiagramHeaderFooterFont value)
        {
            font = value;
        }

        /// <summary>
        /// Maps a part to the matching property, so setting through it also runs the validation.
        /// Parts not listed throw ArgumentOutOfRangeException.
        /// </summary>
        internal string this[HeaderFooterPart section]
        {
            get
            {
                switch(section)
                {
                    case HeaderFooterPart.HeaderLeft:
                        return HeaderLeft;
                    case HeaderFooterPart.HeaderCenter:
                        return HeaderCenter;
                    case HeaderFooterPart.HeaderRight:
                        return HeaderRight;
                    case HeaderFooterPart.FooterLeft:
                        return FooterLeft;
                    case HeaderFooterPart.FooterCenter:
                        return FooterCenter;
                    case HeaderFooterPart.FooterRight:
                        return FooterRight;
                }

                throw new System.ArgumentOutOfRangeException("index");
            }
            set
            {
                switch(section)
                {
                    case HeaderFooterPart.HeaderLeft:
                        HeaderLeft = value;
                        break;
                    case HeaderFooterPart.HeaderCenter:
                        HeaderCenter = value;
                        break;
                    case HeaderFooterPart.HeaderRight:
                        HeaderRight = value;
                        break;
                    case HeaderFooterPart.FooterLeft:
                        FooterLeft = value;
                        break;
                    case HeaderFooterPart.FooterCenter:
                        FooterCenter = value;
                        break;
                    case HeaderFooterPart.FooterRight:
                        FooterRight = value;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException("index");
                }
            }
        }
    }

    /// <summary>
    /// Represents header and footer font settings.
    /// </summary>
    public class DiagramHeaderFooterFont
    {
        private readonly HeaderFooterFont font;

        internal DiagramHeaderFooterFont(HeaderFooterFont f)
        {
            font = f;
        }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        public string FamilyName
        {
            get => font.FaceName;
            set => font.FaceName = value;
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        public int Size
        {
            // A negative height is a pixel height at 96 per inch and is returned as points. For
            // example, -16 gives 16 * 72 / 96 = 12. A positive height is returned unchanged.
            get => font.Height < 0
                ? -AngleConverter.RoundToInt(font.Height * 72 / 96f)
                : font.Height;
            // Always stores a negative pixel height, so 12 is stored as -16. The result is
            // rounded, so odd point sizes may not round-trip exactly.
            set => font.Height = -AngleConverter.RoundToInt(value * 96f / 72f);
        }

        /// <summary>
        /// Gets or sets the italic style.
        /// </summary>
        public bool Italic
        {
            get => font.Italic == BOOL.True;
            set => font.Italic = value ? BOOL.True : BOOL.False;
        }

        /// <summary>
        /// Gets or sets the underline style.
        /// </summary>
        public bool Underline
        {
            get => font.Underline == BOOL.True;
            set => font.Underline = value ? BOOL.True : BOOL.False;
        }

        /// <summary>
        /// Gets or sets the strikeout style.
        /// </summary>
        public bool Strikeout
        {
            get => font.StrikeOut == BOOL.True;
            set => font.StrikeOut = value ? BOOL.True : BOOL.False;
        }

        /// <summary>
        /// Gets or sets the bold style.
        /// </summary>
        public bool Bold
        {
            // Any weight above 400 reads as bold, so 600 counts as bold. The setter writes only
            // 700 or 400.
            get => font.Weight > 400;
            set => font.Weight = value ? 700 : 400;
        }
    }
}
