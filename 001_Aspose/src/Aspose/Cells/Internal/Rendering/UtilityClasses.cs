/*
 * Provides helpers for writing PDF and SVG output. PdfWriteToStream turns strings, numbers, dates,
 * rectangles and colours into PDF tokens and dictionary entries on a stream. When its
 * SecurityHandler is set, string and date values are encrypted and written as hex strings instead
 * of escaped literals. PdfViewerPreferences and PdfXObject are small PDF objects. SvgCssItemList
 * gives each distinct font or pen style one CSS class id and later writes all of them as a style
 * block. The rest are rendering helpers: right-to-left text reversal, font-substitution messages,
 * a shadow visitor, and image file naming.
 */
using System;
using Aspose.Cells.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering.PdfSecurity;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// This class is a non-standard pdf property. Using it, we are able to set the Viewer properies of the pdf.
    /// Main Property : DisplayDocTitle.
    /// 
    /// </summary>
    internal class PdfViewerPreferences : PdfIndirectObject
    {

        // Main prop. flag

        private bool mDisplayDocTitle = false;


        /// <summary>
        /// The flag starts false, so the title bar shows the file name unless DisplayDocTitle is
        /// set before the object is written.
        /// </summary>
        internal PdfViewerPreferences(PdfContext context)
            : base(context)
        {
        }


        /// <summary>
        /// Writes one indirect object holding a single dictionary. The start and end calls must
        /// enclose the dictionary calls in this order.
        /// </summary>
        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {

            writer.WriteStartIndirect(this);


            writer.WriteDictionaryStart();

            // /DisplayDocTitle          true or false
            // Wether to display the document title ( file title in Aspose.Cells ) or file name in the title bar
            writer.WriteDictionaryEntry("/DisplayDocTitle", mDisplayDocTitle ? "true" : "false");

            writer.WriteDictionaryEnd();

            writer.WriteEndIndirect();

        }


        /// <summary>
        /// Wether to display the document title ( file title in Aspose.Cells ) or file name in the title bar
        /// </summary>
        internal bool DisplayDocTitle
        {
            get { return mDisplayDocTitle; }
            set { mDisplayDocTitle = value; }
        }


    }



    /// <summary>
    /// Writes PDF syntax straight to a stream one byte at a time. Text is treated as single-byte
    /// characters. The optional SecurityHandler decides whether string values are escaped literals
    /// or encrypted hex strings.
    /// </summary>
    internal class PdfWriteToStream
    {
        [Porting.CXXRawPointerMember]
        private Stream mStream;
        public PdfWriteToStream(Stream stream)
        {
            // A null stream is rejected here, so no other member needs its own null check on
            // mStream.
            if (stream == null)
                throw new ArgumentNullException("stream");
            mStream = stream;
        }

        /// <summary>
        /// Direct access to the underlying stream. Use with care because this breaks the encapsulation.
        /// </summary>
        public Stream BaseStream
        {
            get { return mStream; }
        }

        public void Close()
        {
            mStream.Close();
        }

        public void Write(byte value)
        {
            mStream.WriteByte(value);
        }

        /// <summary>
        /// Each char is cast to a byte, so only its low 8 bits are written. Callers must pass ASCII
        /// or single-byte text; other characters need the UTF-8 or UTF-16 writers below.
        /// </summary>
        public void Write(String text)
        {
            int i=0;
            int c = text.Length;
            for (; i < c;)
                mStream.WriteByte((byte)text[i++]);
        }

        /// <summary>
        /// Writes each byte as the text PalFormatter.IntToStrX2 gives for it. This is the body of a
        /// PDF hex string; the callers add the enclosing angle brackets.
        /// </summary>
        public void WriteAsciiHex(byte[] buf)
        {
            foreach (byte b in buf)
                Write(PalFormatter.IntToStrX2(b));
        }

        public void WriteAsciiHex(byte[] buf, int offset, int length)
        {
            // Stops at whichever comes first, the requested length or the end of the array. For
            // example, a 4-byte buffer with offset 2 and length 5 writes only bytes 2 and 3.
            for (int i = offset; i < offset + length && i < buf.Length; i++)
            {
                byte v = buf[i];
                Write(PalFormatter.IntToStrX2(v));
            }
        }

        public void Write(byte[] buffer, int index, int count)
        {
            mStream.Write(buffer, index, count);
        }

        public void WriteWithSpace(String text)
        {
            Write(text);
            Write(" ");
        }

        public void WriteLine()
        {
            Write("\r\n");
        }

        public void WriteLine(String text)
        {
            Write(text);
            WriteLine();
        }

        public void WriteDictionaryStart()
        {
            Write("<<");
        }

        public void WriteDictionaryEnd()
        {
            Write(">>");
        }

        /// <summary>
        /// A null or empty value writes nothing at all, not even the name, so the key is left out
        /// of the dictionary. Otherwise it writes "name value " with a trailing space as the
        /// separator.
        /// </summary>
        public void WriteDictionaryEntry(String name, String value)
        {
            if (value == null || value == String.Empty) return;
            Write(name);
            Write(" ");
            Write(value);
            Write(" ");
        }

        public void WriteDictionaryEntryUTF8(String name, String value)
        {
            if (value == null || value == String.Empty) return;
            Write(name);
            Write(" ");
            // The UTF-8 bytes are written raw, without escaping, so the value must already be
            // valid PDF token text.
            byte[] utf8 = Encoding.UTF8.GetBytes(value);
            Write(utf8, 0, utf8.Length);
            Write(" ");
        }

        public void WriteDictionaryEntryURI(String name, String value)
        {
            if (value == null || value == String.Empty) return;
            // As URI is a byte-string, like standard PDFDocEncoding byte-strings,
            // we will treat it similar to PDFDocEncoding
            Write(name);
            // With no security handler, the URI is written as a literal string of escaped UTF-8
            // bytes. With one, it is encrypted as an ASCII string and written as hex. No space
            // follows the name because "(" and "<" are PDF delimiters.
            if (SecurityHandler == null)
            {
                Write("(");
                byte[] asUtf8 = Encoding.UTF8.GetBytes(value);
                WriteEscaped(asUtf8);
                Write(")");
            }
            else
            {
                Write("<");
                byte[] encrypted = SecurityHandler.EncryptAsciiString(value);
                WriteAsciiHex(encrypted);
                Write(">");
            }
        }

        public void WriteDictionaryEntryLiteral(String name, String value)
        {
            if (value == null || value == String.Empty) return;
            Write(name);
            if (SecurityHandler == null)
            {
                // Unencrypted text is written as UTF-16BE. Bytes 254 and 255 are the FE FF
                // byte-order mark, followed by each char's high byte and then its low byte. Each
                // byte is escaped on its own: 'A' becomes 0x00 0x41, and '(' gives 0x00 followed
                // by an escaped 0x28.
                Write("(");
                Write((byte)254);
                Write((byte)255);
                for (int i = 0; i < value.Length; ++i)
                {
                    int ch = value[i];
                    WriteEscaped((byte)((ch & 0xff00) >> 8));
                    WriteEscaped((byte)(ch & 0xff));
                }
                Write(")");
            }
            else
            {
                Write("<");
                // Encrypted text goes through the Unicode path of the handler and is emitted as a
                // hex string, so no byte escaping is needed.
                byte[] encrypted = SecurityHandler.EncryptUnicodeString(value);
                WriteAsciiHex(encrypted);
                Write(">");
            }
        }

        public void WriteDictionaryEntry(String name, RectangleF value)
        {
            // Produces "[left top right bottom]". For a RectangleF at (10, 20) with size 100 x 50,
            // the values are 10, 20, 110 and 70, because Right is X+Width and Bottom is Y+Height.
            StringBuilder sb = new StringBuilder(64);
            RectangleToString(value, sb);
            WriteDictionaryEntry(name, sb.ToString());
        }

        public void WriteDictionaryEntry(String name, DateTime value)
        {
            // DateTime.MinValue means no date, so the entry is left out just as an empty string
            // would be.
            if (value == DateTime.MinValue) return;
            if (SecurityHandler == null)
            {
                StringBuilder sb = new StringBuilder(16);
                DateTimeToString(value, sb);
                WriteDictionaryEntry(name, sb.ToString());
            }
            else
            {
                // In this case we need to use the User Key to encrypt the Format    "D:XXXX'
                StringBuilder sb = new StringBuilder(16);
                // The encrypted form is built without parentheses, because the whole "D:..." text
                // is encrypted and then wrapped in angle brackets as hex.
                DateTimeToStringNoPara(value, sb);
                Write(name);
                Write("<");

                byte[] encrypted = SecurityHandler.EncryptAsciiString(sb.ToString());
                WriteAsciiHex(encrypted);
                Write(">");
            }
        }

        public void WriteDictionaryEntry(String name, int value)
        {
            WriteDictionaryEntry(name, PalFormatter.IntToStr(value));
        }

        public void WriteDictionaryEntry(String name, float value)
        {
            StringBuilder sb = new StringBuilder(16);
            FloatToString(value, sb);
            WriteDictionaryEntry(name, sb.ToString());
        }

        /// <summary>
        /// Each char is cast to a byte before escaping, so only its low 8 bits are kept.
        /// </summary>
        public void WriteEscaped(String text)
        {
            for (int i = 0; i < text.Length; ++i)
                WriteEscaped((byte)text[i]);
        }

        public void WriteEscaped(byte[] data)
        {
            for (int i = 0; i < data.Length; ++i)
                WriteEscaped(data[i]);
        }

        public void WriteEscaped(byte value)
        {
            // A bare CR inside a PDF literal string would be read as an end-of-line, so it is
            // written as the octal escape \015 to keep the byte. Parentheses and backslash are the
            // string delimiters and escape character, so each gets a backslash in front. Every
            // other byte, including LF, passes through unchanged.
            switch (value)
            {
                case 13: // CR
                    Write("\\015");
                    break;
                case 40: // (
                case 41: // )
                case 92: // \
                    Write((byte)'\\');
                    Write(value);
                    break;
                default:
                    Write(value);
                    break;
            }
        }

        public static String WriteXMLTag(String tagname, DateTime value)
        {
            // The capacity covers the two copies of the tag name plus the angle brackets and room
            // for the date text. The date is not XML-escaped or checked.
            StringBuilder sb = new StringBuilder(24 + (tagname.Length << 1));
            sb.Append('<');
            sb.Append(tagname);
            sb.Append('>');
            DateTimeToStringNoPara(value, sb);
            sb.Append("</");
            sb.Append(tagname);
            sb.Append('>');
            return sb.ToString();
        }

        public static String WriteXMLTag(String tagname, String txt)
        {
            // The text is appended as given, so any XML-special characters in it must already be
            // escaped by the caller.
            StringBuilder sb = new StringBuilder(8 + (tagname.Length << 1) + txt.Length);
            sb.Append('<');
            sb.Append(tagname);
            sb.Append('>');
            sb.Append(txt);
            sb.Append("</");
            sb.Append(tagname);
            sb.Append('>');
            return sb.ToString();
        }


        public static void DateTimeToString(DateTime value, StringBuilder sb)
        {
            // Wraps the date in parentheses as an unencrypted PDF literal string "(D:...)". The
            // body comes from PalFormatter.DateTimeToZTailed.
            sb.Append("(D:");
            PalFormatter.DateTimeToZTailed(value,sb);
            sb.Append(')');
        }

        // As we need to encrypt this string, we need it not to be enclosing by (), as () should/will be appended later
        public static void DateTimeToStringNoPara(DateTime value, StringBuilder sb)
        {
            sb.Append("D:");
            PalFormatter.DateTimeToZTailed(value, sb);
        }
        public static void PointToString(PointF point, StringBuilder sb)
        {
            FloatToString(point.X, sb);
            sb.Append(' ');
            FloatToString(point.Y, sb);
        }

        public static void PointArrayToString(PointF[] points, StringBuilder builder)
        {
            // Reads points[0] before the loop, so the array must hold at least one point. Points
            // are separated by single spaces with no brackets.
            PointToString(points[0], builder);
            for (int i = 1; i < points.Length; i++)
            {
                builder.Append(' ');
                PointToString(points[i], builder);
            }
        }

        public static void RectangleToString(RectangleF rect, StringBuilder sb)
        {
            sb.Append('[');
            FloatToString(rect.Left, sb);
            sb.Append(' ');
            FloatToString(rect.Top, sb);
            sb.Append(' ');
            FloatToString(rect.Right, sb);
            sb.Append(' ');
            FloatToString(rect.Bottom, sb);
            sb.Append(']');
        }

        public static void FloatToString(float value, StringBuilder sb)
        {
            // Values smaller than 0.001 in magnitude get up to 6 decimal digits instead of 4. This
            // keeps 0.0005 from being rounded to zero, while 12.345678 is limited to 4 digits.
            bool isSmall = (Math.Abs(value) < 0.001);
            PalFormatter.DoubleToStr(value, (isSmall) ? 6 : 4, sb);
        }

        public static void FloatToString(float value, int maxDecDigits, StringBuilder sb)
        {
            PalFormatter.DoubleToStr(value, maxDecDigits, sb);
        }

        public static void FloatArrayToString(float[] values, StringBuilder builder)
        {
            // Like PointArrayToString, this needs a non-empty array because element 0 is written
            // first. The values are enclosed in PDF array brackets.
            builder.Append("[");
            FloatToString(values[0], builder);
            for (int i = 1; i < values.Length; i++)
            {
                builder.Append(' ');
                FloatToString(values[i], builder);
            }
            builder.Append("]");
        }

        public static void ColorToString(Color value, StringBuilder sb)
        {
            // Each channel is scaled to 0..1 as PDF colour operators expect, and alpha is ignored.
            // For example, R = 128 gives about 0.502.
            FloatToString(value.R / 255f, sb);
            sb.Append(' ');
            FloatToString(value.G / 255f, sb);
            sb.Append(' ');
            FloatToString(value.B / 255f, sb);
        }

        /// <summary>
        /// Null means unencrypted output. Once set, the literal, URI and date writers switch to
        /// encrypted hex strings.
        /// </summary>
        internal PdfSecurityHandler SecurityHandler
        {
            get { return mSecurityHandler; }
            set { mSecurityHandler = value; }
        }

        [Porting.CXXRawPointerMember]
        private PdfSecurityHandler mSecurityHandler;
    }

    internal class PdfXObject : PdfStream
    {
        internal PdfXObject(PdfContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tells resource handling that this stream is registered as an XObject resource.
        /// </summary>
        internal override PdfResourceType ResourceType
        {
            get { return Internal.Rendering.PdfResourceType.XObject; }
        }
    }

    internal class RenderingHelper
    {
        #region Arabic formatting methods

            /// <summary>
            /// Matches the Hebrew block (U+0590 to U+05FF) and the Arabic Presentation Forms A and
            /// B ranges. Plain Arabic letters in U+0600 to U+06FF do not match this pattern.
            /// </summary>
            private const string ArabicHebrewPresentation =
            @"[\uFB50-\uFDFF\uFE70-\uFEFF\u0590-\u05FF]+";

        /// <summary>
        /// If any matching character is present, the whole string is reversed UTF-16 unit by unit,
        /// not only the right-to-left run. Text without a match is returned unchanged.
        /// </summary>
        internal static string ConvertText(string text)
        {
            if (!Regex.IsMatch(text, ArabicHebrewPresentation, RegexOptions.IgnoreCase))
            {
                return text;
            }

            string temp = text;

            char[] chars = temp.ToCharArray();
            temp = "";

            Array.Reverse(chars);

            foreach (char c in chars)
            {
                temp += c.ToString();
            }
            return temp;
        }

        #endregion

        /// <summary>
        /// Builds text such as "Font substitution: Font [ Arial; Bold; Italic ] has been
        /// substituted". "; Regular" is written only when neither Bold nor Italic is set; underline
        /// and strikeout are not reported.
        /// </summary>
        internal static string GetWarningDescription(Font font)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Font substitution: Font [ ");
            sb.Append(font.Name);

            FontStyle fs = font.Style;
            if ((fs & (FontStyle.Bold | FontStyle.Italic)) == 0)
            {
                sb.Append("; Regular");
            }
            else
            {
                if ((fs & FontStyle.Bold) == FontStyle.Bold)
                {
                    sb.Append("; Bold");
                }

                if ((fs & FontStyle.Italic) == FontStyle.Italic)
                {
                    sb.Append("; Italic");
                }
            }
            sb.Append(" ] has been substituted");
            return sb.ToString();

        }
    }




    /// <summary>
    /// Wraps another visitor and shares its text handler. Nodes rendered through it call back on
    /// this shadow, while Visitor still exposes the wrapped one.
    /// </summary>
    internal class ShadowDocumentVisitor : GarmenixDocumentVisitor
    {

        GarmenixDocumentVisitor mVisitor;

        public ShadowDocumentVisitor(GarmenixDocumentVisitor vistor)
            : base(vistor.TextHandler)
        {
            mVisitor = vistor;
            // RenderingLeft and ExcelClips are taken from the wrapped visitor once, at
            // construction, and are not read from it again.
            RenderingLeft = mVisitor.RenderingLeft;
            ExcelClips = mVisitor.ExcelClips;
        }

        public override void Render(GarmenixNode node)
        {
            // The node is given this shadow, not the wrapped visitor, so the shadow's overrides
            // take part in the double dispatch.
            node.Accept(this);
        }


        public override GarmenixDocumentVisitor Visitor
        {
            get { return mVisitor; }
        }
    }


    /// <summary>
    /// Hands out numbered image file names next to a base output file. mImageNum is the running
    /// counter, so each instance numbers its own images starting at 1.
    /// </summary>
    internal class ImageFileNameGenerator
    {
        private String mImageFolder;
        private String mImageFolderAlias;
        private String mImageBaseName;
        private int mImageNum;

        internal ImageFileNameGenerator(String fileName)
        {
            if (fileName != null)
            {
                // The folder and the base name come from the given path; for "out/report.html"
                // they are "out" and "report". The alias is empty and is not changed anywhere in
                // this class.
                mImageFolder = Path.GetDirectoryName(fileName);
                mImageFolderAlias = String.Empty;
                mImageBaseName = Path.GetFileNameWithoutExtension(fileName);
            }
            else
            {
                // A null file name is not supported and throws at construction.
                throw new System.NotSupportedException("later");
            }
        }

        /// <summary>
        /// Returns the (next) image file name based on the base file name: the base name, a dot,
        /// a three-digit sequence number and the image extension, in the same folder as the base file.
        /// Subsequent calls increase the sequence number.
        /// </summary>
        internal String GetNextImageFileName(ImageType imageType)
        {
            // The counter is raised before it is used, so the first name is "report.001" plus the
            // extension ImageHelper returns for the image type.
            mImageNum++;
            StringBuilder sb = new StringBuilder(16);
            sb.Append(mImageBaseName);
            sb.Append('.');
            PalFormatter.IntToStr(mImageNum, 3, sb);
            sb.Append(ImageHelper.ImageFormatToExtension(imageType));
            String imageFileName = sb.ToString();
            return Path.Combine(mImageFolder, imageFileName);
        }

        /// <summary>
        /// Convert an image file name that was returned by GetNextImageFileName to a relative or
        /// absolute path to be used in e.g. an Image element. Currently does merely return the file
        /// name without the folder.
        /// </summary>
        internal String MapImageFileName(String fileName)
        {
            // Hrefs that already have a scheme are kept as they are. Other names lose their folder
            // and are combined with the alias.
            return UriUtil.IsHrefWithScheme(fileName)
                ? fileName
                : UriUtil.CombineHref(mImageFolderAlias, Path.GetFileName(fileName));
        }

    }

    /// <summary>
    /// Holds only a separator string, which is null until it is set.
    /// </summary>
    internal class SvgContext
    {

        string mSeparator;

        internal SvgContext()
        {

        }

        internal string Separator
        {
            get { return mSeparator; }
            set { mSeparator = value; }
        }
    }

    internal class SvgConvertUtil
    {
        /// <summary>
        /// Despite its name, the pattern matches runs of whitespace only.
        /// </summary>
        private static readonly Regex SpaceDigitsRegex = new Regex(@"\s+");

        /// <summary>
        /// Font names that contain whitespace are wrapped in single quotes for CSS, e.g. Times New
        /// Roman becomes 'Times New Roman'. Other names are returned unchanged.
        /// </summary>
        internal static string GetNormalizedFontName(string fontName)
        {
            if (SpaceDigitsRegex.IsMatch(fontName))
            {
                return "\'" + fontName + "\'";
            }
            else
                return fontName;
        }

        internal static string ColorToString(System.Drawing.Color value)
        {
            // Writes "#" followed by R, G and B, each through IntToStrX2. Alpha is dropped;
            // callers that need transparency add an opacity attribute separately.
            return "#" + PalFormatter.IntToStrX2((int)value.R) + PalFormatter.IntToStrX2((int)value.G) + PalFormatter.IntToStrX2((int)value.B);

        }

        internal static string DashCapToSTDashCap(System.Drawing.Drawing2D.DashCap dashCap)
        {
            // Only Round keeps its shape; Flat, Triangle and any other value map to Butt.
            switch (dashCap)
            {
                case System.Drawing.Drawing2D.DashCap.Flat: return "Butt";
                case System.Drawing.Drawing2D.DashCap.Round: return "Round";
                case System.Drawing.Drawing2D.DashCap.Triangle: return "Butt";
                default: return "Butt";
            }
        }

        internal static string LineCapToSTLineCap(System.Drawing.Drawing2D.LineCap lineCap)
        {
            // Round and Square caps, with or without an anchor, keep their shape, and everything
            // else becomes Butt. The capitalised result is lowercased by SvgCssItemList before it
            // is used as a CSS value.
            switch (lineCap)
            {
                case System.Drawing.Drawing2D.LineCap.Flat:
                case System.Drawing.Drawing2D.LineCap.NoAnchor:
                case System.Drawing.Drawing2D.LineCap.DiamondAnchor:
                case System.Drawing.Drawing2D.LineCap.ArrowAnchor:
                case System.Drawing.Drawing2D.LineCap.AnchorMask:
                case System.Drawing.Drawing2D.LineCap.Custom:
                    return "Butt";
                case System.Drawing.Drawing2D.LineCap.Round:
                case System.Drawing.Drawing2D.LineCap.RoundAnchor:
                    return "Round";
                case System.Drawing.Drawing2D.LineCap.Square:
                case System.Drawing.Drawing2D.LineCap.SquareAnchor:
                    return "Square";
                case System.Drawing.Drawing2D.LineCap.Triangle:
                    return "Butt";
                default:
                    return "Butt";
            }
        }

    }

    //*
    // Svg Css的集合类
    //*/
    internal class SvgCssItemList
    {
        /// <summary>
        /// mPrefix starts every generated class id. mSeparator is placed before each attribute and
        /// around each rule.
        /// </summary>
        private string mPrefix;
        private string mSeparator;

        ArrayList cssItemValues = new ArrayList();//用于生成Css的字符串的内容
        Hashtable cssItemIds = new Hashtable();  //这是类的objectid到Css id的Hashtable用于生成Css属性的引用id

        XpsConvertUtil mXpsConvertUtil;

        //*
        // 用prefix做为SvgCssItem的Css Id的前缀，separator作为Item的内 Atts属性的分隔符
        //*/
        internal SvgCssItemList(String prefix, String separator, XpsConvertUtil mXpsConvertUtil)
        {
            mPrefix = prefix;
            mSeparator = separator;
            this.mXpsConvertUtil = mXpsConvertUtil;
        }

        /// <summary>
        /// The font family, size and fill are always written, and bold, italic and strikeout only
        /// when set. The resulting text is the lookup key, so two fonts with the same attributes
        /// share one id.
        /// </summary>
        internal string FetchId(GlyphsFont glyphsFont, System.Drawing.Color color)
        {
            System.Text.StringBuilder itemValue = new StringBuilder();//用于生成Css的字符串的内容

            WriteAttribute("font-family", SvgConvertUtil.GetNormalizedFontName(glyphsFont.EnglisName), itemValue);    // Output it!
            WriteAttribute("font-size", glyphsFont.Size, itemValue);    // Output it!
            WriteAttribute("fill", color, itemValue);
            if (glyphsFont.IsBold)
                WriteAttribute("font-weight", "bold", itemValue);
            if (glyphsFont.IsItalic)
                WriteAttribute("font-style", "italic", itemValue);
            if (glyphsFont.IsStrikeout)
                WriteAttribute("text-decoration", "line-through", itemValue);
            itemValue.Append(mSeparator);

            return GetId(itemValue.ToString());
        }


        internal string FetchId(AsposePen pen, bool isSingleLine)
        {
            StringBuilder itemValue = new StringBuilder();//用于生成Css的字符串的内容
            WriteAttribute("stroke", pen.Color, itemValue);
            // Stroke opacity is written only for a translucent colour. For example, alpha 128
            // gives 128/255, which is about 0.502.
            if (pen.Color.A != 255)
                WriteAttribute("stroke-opacity", mXpsConvertUtil.DoubleToString((float)pen.Color.A / (float)255), itemValue);

            WriteAttribute("stroke-width", pen.Width, itemValue);
            // Solid pens get cap and join only when isSingleLine is false. Dashed pens always get
            // a dash cap and a dash array.
            if (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid)
            {
                if (!isSingleLine)
                {
                    WriteAttribute("stroke-linecap", SvgConvertUtil.LineCapToSTLineCap(pen.StartCap).ToLower(), itemValue);
                    WriteAttribute("stroke-linejoin", mXpsConvertUtil.LineJoinToSTLineJoin(pen.LineJoin).ToLower(), itemValue);
                }
            }
            else
            {
                WriteAttribute("stroke-linecap", SvgConvertUtil.DashCapToSTDashCap(pen.DashCap).ToLower(), itemValue);
                WriteAttribute("stroke-dasharray", mXpsConvertUtil.DashPatternToSTEvenArrayPos(mXpsConvertUtil.GetDashArray(pen)), itemValue);
            }
            itemValue.Append(mSeparator);

            return GetId(itemValue.ToString());
        }

        /// <summary>
        /// Ids are assigned by the order in which each distinct text is first seen. With prefix
        /// "g", the first new style gets "g0" and the second "g1", and repeating the first returns
        /// "g0" again. Matching uses the full text, separators included.
        /// </summary>
        private string GetId(string itemValue)
        {
            string itemId = (string)cssItemIds[(itemValue)];
            if (itemId != null)
            {
                return itemId;
            }
            int index = cssItemValues.Count;
            cssItemValues.Add(itemValue);
            string newItemId = mPrefix + PalFormatter.IntToStr(index);
            cssItemIds[(itemValue)] = newItemId;
            return newItemId;
        }

        //写入css的值
        private void WriteAttribute(String name, String value, StringBuilder sb)
        {
            // Each attribute is written as separator, then "name:value;".
            sb.Append(mSeparator);
            sb.Append(name);
            sb.Append(":");
            sb.Append(value);
            sb.Append(";");
        }

        private void WriteAttribute(String name, float value, StringBuilder sb)
        {
            // Float values are given a "px" unit suffix.
            WriteAttribute(name, mXpsConvertUtil.DoubleToString(value) + "px", sb);
        }

        private void WriteAttribute(string name, Color value, StringBuilder sb)
        {
            WriteAttribute(name, SvgConvertUtil.ColorToString(value), sb);
        }

        internal string ToCssString()
        {

            StringBuilder sb = new StringBuilder();

            // Rules are written in the order their ids were assigned. Each is ".id { ... }" with
            // separators around it, and its body is the stored text.
            for (int i = 0; i < cssItemValues.Count; i++)
            {
                sb.Append(mSeparator);

                string itemValue = (string)cssItemValues[i];
                sb.Append("." + cssItemIds[(itemValue)]);
                sb.Append(mSeparator);
                sb.Append("{" + itemValue + "}");
                sb.Append(mSeparator);
            }

            return sb.ToString();
        }

    }

}
