/*
 * Writes one PDF content stream, turning drawing, text, color and image operators into text lines
 * that pass byte by byte through a chain of encoding streams ending in a byte counter over the
 * object writer. The stream header (the Filter entry, the base Close3 and the "stream" keyword) is
 * written only when the first content byte arrives, so dictionary entries such as an image's Width
 * and Height must be written before any content. Close3 ends the stream: it closes one still-open
 * q, flushes the chain, writes endstream, ends the object and closes the document command. Save
 * nesting, marked content, text objects and font use are tracked in flags and a counter; on misuse
 * these only write a message to standard error and the operator is still emitted. Images are
 * encoded to bytes first, and LZW or JPEG is picked by size when no filter is given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D; 
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

internal sealed class PdfContentWriter : ScopedLogger, IContentWriter2
{
    /// <summary>
    /// Returned unchanged by GetName.
    /// </summary>
    private String m_strName;
    /// <summary>
    /// True from construction until Close3 has run.
    /// </summary>
    private bool m_isContentOpen;
    private Command m_pdfDocument;
    /// <summary>
    /// True until the first content byte starts the stream; StartStream checks it so the header is
    /// written only once.
    /// </summary>
    private bool m_isFirstUsage;
    /// <summary>
    /// Encoder chain: index 0 is the outermost stream and receives every byte, and the last entry
    /// is m_result. It is null before the stream starts and again after Close3.
    /// </summary>
    private Stream[] m_output;
    /// <summary>
    /// Counts the bytes passed on to writer; GetStreamPosition reads it. It is null until the first
    /// content byte.
    /// </summary>
    private CountingStream m_result;
    /// <summary>
    /// Filter names given at construction, used for the content stream's own chain.
    /// </summary>
    private String[] m_filters;
    /// <summary>
    /// Number of q operators written without a matching Q.
    /// </summary>
    private int m_openSaveCount;
    /// <summary>
    /// Position recorded by StartPatternCache; 0 means nothing is recorded.
    /// </summary>
    private long m_patternCacheStart;
    private bool m_inMarkedContent;
    private bool m_fontDefined; 
    private bool m_inText;


    internal PdfContentWriter(ConstantPool pool, LineWriter lineWriter, string Name, Command doc, string[] filterSpec):base(pool, lineWriter)
    {
        m_strName = Name;
        m_pdfDocument = doc ;
        // Only logs a message; the object is still built, and Close3 later calls Close on this
        // field.
        if (m_pdfDocument == null) Console.Error.WriteLine("Sorry but SetOutputDevice has to be called first, before calling Open()");
        m_isContentOpen = true;
        m_isFirstUsage = true;
        m_filters = filterSpec;
    }

    /// <summary>
    /// Uses the constructor's filters, while WriteImage and WriteRawImage call StartStream with
    /// null so their already-encoded bytes are not filtered again.
    /// </summary>
    private void EnsureStreamStarted()
    {
        StartStream ( m_filters );
    }

    private void StartStream( String[] newFilters )
    {
        if ( m_isFirstUsage )
        {
            // Filter names are listed in reverse chain order, e.g. {"LZWDecode","ASCIIHexDecode"}
            // gives "ASCIIHexDecodeFilter" then "LZWDecodeFilter".
            AttributeValue[] arrayOfPdfName = CreateFilterNames( newFilters );
            if (arrayOfPdfName != null) Write("Filter", arrayOfPdfName);

            // The Filter entry has to come before base.Close3 and the "stream" keyword, because
            // only body bytes follow the keyword.
            base.Close3();

            m_isFirstUsage  = false;

            writer.WriteLine("stream");
            m_result = new CountingStream ( writer );
            m_output = CreateOutputChain(m_result, newFilters);
        }
    }

    /// <summary>
    /// Every content byte passes through here, so the first Print of any operator opens the stream.
    /// </summary>
    internal void WriteRawByte(byte b)
    {
        EnsureStreamStarted();          // enable pdf-filtering ...
        m_output[0].WriteByte(b);
    }

    /// <summary>
    /// Writes one byte at a time, so each byte goes through the start check in WriteRawByte.
    /// </summary>
    internal void WriteBytes(byte[] b)
    {
        for (int i = 0, n = b.Length; i < n; i++)
        {
            WriteRawByte(b[i]);
        }
    }

    private static AttributeValue[] CreateFilterNames(String[] newFilters)
    {
        AttributeValue[] arrayOfPdfName = null;
        if (newFilters != null)
        {
            if (newFilters.Length != 0)
            {
                arrayOfPdfName = new AttributeValue[newFilters.Length];

                for (int i = 0; i < arrayOfPdfName.Length; i++)
                {
                    // Appends "Filter" to each name, reading the input from its last element to
                    // its first.
                    arrayOfPdfName[i] = new AttributeValue(newFilters[newFilters.Length - i - 1] + "Filter");
                }
            }
        }
        return arrayOfPdfName;
    }

    private static Stream[] CreateOutputChain(Stream result, String[] filters)
    {
        Stream[] os;

        if (filters != null && filters.Length > 0)
        {
            // One slot per filter plus a final slot for the result stream.
            os = new Stream[filters.Length + 1];
            os[os.Length - 1] = result;
            // Filled from the end backwards so each stream wraps the one after it. For
            // {"LZWDecode","ASCIIHexDecode"}: os[2]=result, os[1]=LineWriterStream(os[2]),
            // os[0]=LZW(os[1]).
            for (int i = os.Length - 2; i >= 0; i--)
            {
                if (filters[i].Equals("ASCIIHexDecode"))
                {
                    os[i] = new LineWriterStream(os[i + 1]);
                }
                else if (filters[i].Equals("FlateDecode"))
                {
                    os[i] = new Ascii85Stream(os[i + 1]);
                }
                else if (filters[i].Equals("LZWDecode"))
                {
                    os[i] = LzwEncoder.CreateStream(os[i + 1]);
                }
                else if (filters[i].Equals("DCTDecode"))
                {
                    // DCTDecode adds no stream: the slot reuses the next stream, so bytes go
                    // through unchanged.
                    os[i] = os[i + 1];
                }
                else
                {
                    // An unknown name is logged and treated as a pass-through slot.
                    Console.Error.WriteLine("Bad filtername: " + filters[i]);
                    os[i] = os[i + 1];
                }
            }
        }
        else
        {
            os = new Stream[1];
            os[0] = result;
        }
        return os;
    }

    private static void CloseOutputChain(Stream[] output)
    {
        if (output != null)
        {
            // Goes from the outermost stream inward, so each stream flushes into the one it wraps
            // before that one is handled.
            for (int i = 0; i < output.Length - 1; i++)
            {
                output[i].Flush();
                // IMarker streams flush their base stream instead of being closed.
                if (output[i] is IMarker) ((IMarker)output[i]).FlushBaseStream();   else output[i].Close();
                continue ;
            }

            // The last entry is flushed but not closed here.
            output[output.Length - 1].Flush();
        }
    }

    /// <summary>
    /// Text goes out in LocaleDefaults.TextEncoding and then through the filter chain.
    /// </summary>
    private void WriteText(String str)
    {
        WriteBytes(LocaleDefaults.TextEncoding.GetBytes(str));
    }
    

    internal override void Close3()
    {
        // A Q is written only when exactly one q is still open; this happens before the chain
        // closes, so the Q is encoded with the rest.
        if (m_openSaveCount == 1) CloseSaveState();

        CloseOutputChain(m_output);
        // Cleared so FlushResult and a second CloseOutputChain call see no chain.
        m_output = null ;

        writer.WriteLine("endstream");
        writer.EndObject();

        m_pdfDocument.Close();

        m_isContentOpen = false;
    }

    internal string GetName()
    {
        return m_strName;
    }

    // returns a number which can be added to a (cross) reference
    public int GetStreamPosition()
    {
        // Only valid after the first content byte; before that m_result is null.
        return m_result.GetPosition();
    }

    public void Print(String text)
    {
        WriteText(text);
    }

    public void PrintLine(String text)
    {
        WriteText(text);
        // Ends each operator with LocaleDefaults.LineTerminator, not a fixed newline.
        WriteText(LocaleDefaults.LineTerminator);
    }

    public void WriteComment(String comment)
    {
        // Writes a "% " comment line.
        PrintLine("% " + comment);
    }

    public void SaveGraphicsState()
    {
        PrintLine("q"); // save whole graphic state ...
        m_openSaveCount++;
    }

    public void RestoreGraphicsState()
    {
        // With no open q, it logs, writes nothing and leaves the counter unchanged.
        if ( m_openSaveCount <= 0 )
        {
            Console.Error.WriteLine("You try to close not opened q command");
        }
        else CloseSaveState();
    }

    internal void CloseSaveState()
    {
        // Decrements without a check; both callers check the count first.
        m_openSaveCount--;

        PrintLine("Q");
    }

    internal void FlushResult()
    {
        // Flushes only the last stream of the chain, and only when it is a CountingStream.
        if (m_output != null && m_output[m_output.Length - 1] != null)
        {
            if (m_output[m_output.Length - 1] is CountingStream) ((CountingStream)m_output[m_output.Length - 1]).Flush();
        }
    }


    /**
    * Transform the graphic coordinate system.
    * @param matrix the affine transform
    */
    public void Transform(Matrix matrix)
    {
        // Elements is ordered m11, m12, m21, m22, dx, dy, which maps directly onto the cm operands
        // a to f.
        Transform(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.Elements[4], matrix.Elements[5] );
    }

    public void Transform(double a, double b, double c, double d, double e, double f)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " " + PdfSerializer.FormatNumber(e) + " " + PdfSerializer.FormatNumber(f) + " cm");
    }


    public void SetLineWidth(double w)
    {
        PrintLine(PdfSerializer.FormatNumber(w) + " w");
    }

    public void SetLineCap(int value)
    {
        // Integers are written with their default ToString, not FormatNumber.
        PrintLine(value + " J");
    }

    public void SetLineJoin(int value)
    {
        PrintLine(value + " j");
    }

    public void SetMiterLimit(double value)
    {
        PrintLine(PdfSerializer.FormatNumber(value) + " M");
    }

    public void SetLineDash(int[] ia, double i)
    {
        // Produces "[ a b ...] phase d", with one space before each dash value.
        Print("[");

        for (int x = 0; x < ia.Length; x++)
        {
            Print(" " + PdfSerializer.FormatNumber(ia[x]));
        }

        PrintLine("] " + PdfSerializer.FormatNumber(i) + " d");
    }

    public void SetLineDash(double[] ia, double i)
    {
        Print("[");

        for (int x = 0; x < ia.Length; x++)
        {
            Print(" " + PdfSerializer.FormatNumber(ia[x]));
        }

        PrintLine("] " + PdfSerializer.FormatNumber(i) + " d");
    }

    public void SetFlatness(double w)
    {
        PrintLine(PdfSerializer.FormatNumber(w) + " i");
    }

    public void SetRenderingIntent(AttributeValue renderingIntent)
    {
        // The AttributeValue is written through its string conversion.
        PrintLine(renderingIntent + " ri");
    }

    public void CurveTo(double a, double b, double c, double d, double e, double f)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " " + PdfSerializer.FormatNumber(e) + " " + PdfSerializer.FormatNumber(f) + " c");
    }
    public void CurveToY(double a, double b, double c, double d)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " y");
    }
    public void CurveToV(double a, double b, double c, double d)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " v");
    }

    public void MoveTo(double x, double y)
    {
        PrintLine(PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " m");
    }

    public void LineTo(double x, double y)
    {
        PrintLine(PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " l");
    }

    public void ClosePath()
    {
        PrintLine("h");
    }

    public void Rectangle(double llx, double lly, double urx, double ury)
    {
        PrintLine(PdfSerializer.FormatNumber(llx) + " " + PdfSerializer.FormatNumber(lly) + " " + PdfSerializer.FormatNumber(urx) + " " + PdfSerializer.FormatNumber(ury) + " re");
    }


    public void Stroke()
    {
        PrintLine("S");
    }

    public void CloseAndStroke()
    {
        PrintLine("s");
    }

    public void Fill()
    {
        PrintLine("f");
    }

    public void FillEvenOdd()
    {
        PrintLine("f*");
    }

    public void CloseAndFill()
    {
        PrintLine("b");
    }

    public void CloseAndFillEvenOdd()
    {
        PrintLine("b*");
    }

    public void FillAndStroke()
    {
        PrintLine("B");
    }

    public void FillAndStrokeEvenOdd()
    {
        PrintLine("B*");
    }

    public void CloseFillAndStroke()
    {
        // Writes two operators, h and B, on one line.
        PrintLine("h B");
    }

    public void CloseFillAndStrokeEvenOdd()
    {
        PrintLine("b*");
    }

    public void EndPath()
    {
        PrintLine("n");
    }


    public void StartPatternCache()
    {
        // Records the Position of the chain's last stream, which is the counting stream once the
        // stream has started.
        m_patternCacheStart = m_output[m_output.Length - 1].Position;
    }


    public bool IsCached()
    {
        // A start position of exactly 0 reads as not cached.
        return m_patternCacheStart > 0;
    }

    public void ResetPatternCache()
    {
        // Moves the last stream's position back to the recorded value, then forgets that value.
        m_output[m_output.Length - 1].Position = m_patternCacheStart;

        ClearPatternCache();
    }

    public void ClearPatternCache()
    {
        m_patternCacheStart = 0;
    }

    public void  BeginMarkedContent()
    {
        // Logs a nesting error but still writes BMC and sets the flag.
        if (m_inMarkedContent) Console.Error.WriteLine("already/wrong open MarkedContent");

        PrintLine("/Artifact BMC");
        m_inMarkedContent = true;
    }

    public void EndMarkedContent()
    {
        if (!m_inMarkedContent) Console.Error.WriteLine("not open MarkedContent");

        PrintLine("EMC");
        m_inMarkedContent = false;
    }

    public void SetLeading(double nx)
    {
        PrintLine(PdfSerializer.FormatNumber(nx) + " TL" ) ;
    }

    public void SetWordSpacing(double nx)
    {
        PrintLine(PdfSerializer.FormatNumber(nx) + " Tw" ) ;
    }

    public void SetCharacterSpacing(double nx)
    {
        PrintLine(PdfSerializer.FormatNumber(nx) + " Tc" ) ;
    }

    public void SetHorizontalScaling(double nx)
    {
        PrintLine(PdfSerializer.FormatNumber(nx) + " Tz" ) ;
    }

    public void SetFont(AttributeValue font, double nx)
    {
        PrintLine(font + " " + PdfSerializer.FormatNumber(nx) + " Tf" );
        // Nothing in this class clears the flag, so one SetFont satisfies every later text check.
        m_fontDefined = true;		    // pdf-font is defined ...
    }

    public void SetTextRenderingMode(int i)
    {
        PrintLine(i + " Tr");
    }

    public void SetTextRise(double x)
    {
        PrintLine(PdfSerializer.FormatNumber(x) + " Ts");
    }

    public void MoveText(double x, double y)
    {
        PrintLine(PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " Td");
    }

    public void MoveTextSetLeading(double x, double y)
    {
        PrintLine(PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " TD");
    }

    public void SetTextMatrix(double a, double b, double c, double d, double e, double f)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " " + PdfSerializer.FormatNumber(e) + " " + PdfSerializer.FormatNumber(f) + " Tm");
    }

    public void NextLine()
    {
        PrintLine("T*");
    }

    public void ShowText(String str)
    {
        // Checks the font and marked content but not m_inText, and only logs; the Tj is always
        // written.
        if (!m_fontDefined) Console.Error.WriteLine("no pdf-font in use");
        if (!m_inMarkedContent) Console.Error.WriteLine("not in MarkedContent-mode");

        PrintLine("(" + PdfSerializer.EscapeString(str) + ") Tj");
    }


    public void ShowTextOnNextLine(String str)
    {
        if (!m_fontDefined) Console.Error.WriteLine("no pdf-font in use");
        if (!m_inMarkedContent) Console.Error.WriteLine("not in MarkedContent-mode");

        PrintLine("(" + PdfSerializer.EscapeString(str) + ") '");
    }


    public void ShowTextOnNextLine(double x, double y, String str)
    {
        if (!m_fontDefined) Console.Error.WriteLine("no pdf-font in use");
        if (!m_inMarkedContent) Console.Error.WriteLine("not in MarkedContent-mode");

        // The " operator takes word spacing, character spacing and the string.
        PrintLine(PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " (" + PdfSerializer.EscapeString(str) + ") \"");
    }

    public void ShowText(object[] objects) // only strings and numbers in array usable ...
    {
        // Example: {"A", -120, "B"} gives "[ (A)  -120 (B) ] TJ".
        Print("[");
        for (int i = 0; i < objects.Length; i++)
        {
            object o = objects[i];

            if (o is String)
            {
                Print(" (" + PdfSerializer.EscapeString(o.ToString()) + ") ");
                continue ;
            }
            if (o is Int32)
            {
                Print(" " + ((int)o).ToString() );
                continue;
            } 
            if (o is Double)
            {
                Print(" " + ((double)o).ToString(CultureInfo.InvariantCulture));
                continue;
            } 

            // Any other type is logged and left out of the array.
            Console.Error.WriteLine("no such object: ");
        }
        PrintLine("] TJ");
    }
                                                                 
    public void ShowGlyphs(int[] ca)
    {
        Print("[");
        // Bits above the low 16 of each glyph are dropped by the byte casts; the output looks like
        // "[ (..) (..) ] TJ".
        for (int i = 0; i < ca.Length; i++)
        {
            Print(" (");
            // Each glyph becomes a two-byte string, high byte first. 0x0141 gives bytes 0x01 and
            // 0x41.
            // A byte of 13, high or low, is written as an octal escape instead of a raw carriage
            // return.
            if ((ca[i] >> 8 & 0xFF) == 13)
                Print("\\015");
            else
                PdfSerializer.WriteEscapedByte((byte) (ca[i] >> 8), this);
            if ((ca[i] & 0xFF) == 13)
                Print("\\015"); // octal, protecting carriage return, which disturbs parsing operators
            else
            {
                PdfSerializer.WriteEscapedByte((byte) ca[i], this);
            }
            Print(") ");
        }
        PrintLine("] TJ");
    }

    public void ConcatenateMatrix(double x, double y)
    {
        // A pure translation: identity scale with offset x, y.
        PrintLine("1 0 0 1 " + PdfSerializer.FormatNumber(x) + " " + PdfSerializer.FormatNumber(y) + " cm");
    }

    public void ConcatenateMatrix(double a, double b, double c, double d, double e, double f)
    {
        PrintLine(PdfSerializer.FormatNumber(a) + " " + PdfSerializer.FormatNumber(b) + " " + PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(d) + " " + PdfSerializer.FormatNumber(e) + " " + PdfSerializer.FormatNumber(f) + " cm");
    }

    public void SetFillColor(AttributeValue name)
    {
        PrintLine(name + " cs");
    }

    public void SetStrokeColor(AttributeValue name)
    {
        PrintLine(name + " CS");
    }

    public void SetFillColor(double[] colorArray)
    {
        for (int i = 0; i < colorArray.Length; i++)
        {
            // Uses invariant-culture ToString rather than FormatNumber, with a leading space
            // before each component.
            Print(" " + colorArray[i].ToString(CultureInfo.InvariantCulture));
        }

        PrintLine(" sc");
    }

    public void SetStrokeColor(double[] colorArray)
    {
        for (int i = 0; i < colorArray.Length; i++)
        {
            Print(" " + colorArray[i].ToString(CultureInfo.InvariantCulture));
        }

        PrintLine(" SC");
    }

    /**
    * Sets color using colorSpace and pattern on the graphics context.
    * @param colorArray Array of color space parameters used when setting color.
    * @param pattern name of pattern to use with pattern colorspace.
    */
    public void SetFillColor(double[] colorArray, AttributeValue pattern)
    {
        // A null array is allowed and writes just "pattern scn".
        if (colorArray != null)
            for (int i = 0; i < colorArray.Length; i++)
            {
                Print(PdfSerializer.FormatNumber(colorArray[i]) + " ");
            }

        PrintLine(pattern + " scn");
    }

    public void SetStrokeColor(double[] colorArray, AttributeValue pattern)
    {
        if(colorArray != null)
            for (int i = 0; i < colorArray.Length; i++)
            {
                Print(PdfSerializer.FormatNumber(colorArray[i]) + " ");
            }

        PrintLine(pattern + " SCN");
    }

    public void SetFillColor(double gray)
    {
        PrintLine(PdfSerializer.FormatNumber(gray) + " g");
    }

    public void SetStrokeColor(double gray)
    {
        PrintLine(PdfSerializer.FormatNumber(gray) + " G");
    }

    /**
     * Set the color to use for drawing.
     * @param red red component - value between 0.0 and 1.0.
     * @param green green component - value between 0.0 and 1.0.
     * @param blue blue component - value between 0.0 and 1.0.
    */
    public void SetFillColor(double red, double green, double blue)
    {
        PrintLine(PdfSerializer.FormatNumber(red) + " " + PdfSerializer.FormatNumber(green) + " " + PdfSerializer.FormatNumber(blue) + " rg");
    }

    public void SetStrokeColor(double red, double green, double blue)
    {
        PrintLine(PdfSerializer.FormatNumber(red) + " " + PdfSerializer.FormatNumber(green) + " " + PdfSerializer.FormatNumber(blue) + " RG");
    }

    public void SetFillColor(double c, double m, double y, double k)
    {
        PrintLine(PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(m) + " " + PdfSerializer.FormatNumber(y) + " " + PdfSerializer.FormatNumber(k) + " k");
    }

    public void SetStrokeColor(double c, double m, double y, double k)
    {
        PrintLine(PdfSerializer.FormatNumber(c) + " " + PdfSerializer.FormatNumber(m) + " " + PdfSerializer.FormatNumber(y) + " " + PdfSerializer.FormatNumber(k) + " K");
    }

    /**
    * Set a pattern as the color to draw with.
    * @param pattern pattern name.
    */
    public void SetFillPattern(AttributeValue pattern)
    {
        PrintLine(pattern + " scn");
    }

    public void WriteImage(Bitmap image, Color srgb, String[] pdfFilter)
    {
        // EncodeImage may fill pdfFilter[0], so the filter names are built afterwards and show the
        // encoding it chose.
        byte[] raw = EncodeImage( image, srgb, pdfFilter );

        AttributeValue[] arrayOfPdfName = CreateFilterNames(pdfFilter);

        Write("Width", image.Width);
        Write("Height", image.Height);

        // For 1-bit indexed images the earlier encoding is discarded; monochrome bytes are packed
        // and written as an image mask.
        if (image.PixelFormat == PixelFormat.Format1bppIndexed)
        {
            raw = BitmapHelper2.ToMonochromeBytes(image);
            MemoryStream memoryStream = new MemoryStream();
            // LZW writes into Ascii85, which writes into memory; Close flushes both before
            // ToArray.
            Stream os = LzwEncoder.CreateStream(new Ascii85Stream(memoryStream));
            os.Write(raw, 0, raw.Length);
            os.Close();
            raw = memoryStream.ToArray();

            Write("BitsPerComponent", 1);
            Write("ImageMask", true);
        }
        else
        {
            Write("BitsPerComponent", 8);

            Write("ColorSpace", constantPool.CreateReference("DeviceRGB"));
        }

        Write("Filter", (object[])arrayOfPdfName);

        // Null filters give a chain with only the counter, so the encoded bytes are not encoded
        // again. It only opens the stream if no content byte was written yet.
        StartStream((String[])null);

        WriteBytes(raw);
    }   

    public void WriteRawImage(Bitmap  image, String[] pdfFilter) 
    {
        AttributeValue[] arrayOfPdfName = CreateFilterNames(pdfFilter);

        Write("Width", image.Width);
        Write("Height", image.Height);

        Write("BitsPerComponent", 8); 
        Write("ColorSpace", constantPool.CreateReference("DeviceRGB"));

        Write("Filter", (object[])arrayOfPdfName);

        StartStream((String[])null);

        // Sets up LZW over Ascii85 over the current outermost stream, so the image is encoded
        // while it is written.
        Ascii85Stream faked = new Ascii85Stream ( m_output[0]);
        Stream os = LzwEncoder.CreateStream(faked);
        SettingsStore encodeParam = new SettingsStore();
        encodeParam.SetColor(ColorOptions.ColorKey, Color.Empty);
        encodeParam.SetString(ColorOptions.CaptionKey, "RGB");
        encodeParam.SetInt(ColorOptions.LevelKey, 1);

        ImageCanvas.SaveImage(image, ImageFormat.MemoryBmp, encodeParam, os);

        // The outer LZW stream is disposed first so its last bytes reach Ascii85 before that
        // stream is disposed.
        os.Dispose();
        faked.Dispose();
    }

    public void WriteInlineImage(Bitmap ibmp, Color ImageBackgrdColor, String[] pdfFilter)
    {
        byte[] raw = EncodeImage( ibmp, ImageBackgrdColor, pdfFilter );

        // Inline image: its entries are written as text lines inside the content stream, not into
        // the object dictionary.
        PrintLine("BI");

        WriteInlineEntry("Width",  ibmp.Width);
        WriteInlineEntry("Height", ibmp.Height);

        WriteInlineEntry("ColorSpace", constantPool.CreateReference("DeviceRGB"));
        WriteInlineEntry("BitsPerComponent", 8);

        AttributeValue[] arrayOfPdfName = CreateFilterNames(pdfFilter);
        WriteInlineEntry("Filter", (object[])arrayOfPdfName);

        Print("/BinaryData");

        WriteBytes(raw);

        PrintLine("EI");			
    }

    private byte[] EncodeImage(Bitmap ibmp, Color ImageBackgrdColor, String[] pdfFilter)
    {
        // pdfFilter must be non-null with at least one element. A null first entry means pick an
        // encoding here, and the choice is written back into the caller's array.
        if (pdfFilter[0] == null)
        {
            // An alpha format with no background colour is always encoded with LZW and never tried
            // as JPEG.
            if (Image.IsAlphaPixelFormat(ibmp.PixelFormat) && ImageBackgrdColor.IsEmpty)
            {
                pdfFilter[0] = "LZWDecode";
                return EncodeImage(ibmp, ImageBackgrdColor, pdfFilter);
            }

            // Encodes with both filters by calling this method again with the name set.
            pdfFilter[0] = "LZWDecode";
            byte[] raw = EncodeImage(ibmp, ImageBackgrdColor, pdfFilter);

            pdfFilter[0] = "DCTDecode";
            byte[] rback = EncodeImage(ibmp, ImageBackgrdColor, pdfFilter);

            // take the second encoding only if it halves the length
            if (rback.Length < 0.5 * raw.Length)
            {
                pdfFilter[0] = "DCTDecode";
                return rback;
            }

            // Example: LZW 10000 bytes and DCT 6000 bytes gives 6000 ≥ 5000, so LZW is kept; the
            // name is reset because the trial left DCTDecode there. With DCT at 4000 bytes, DCT is
            // used.
            pdfFilter[0] = "LZWDecode";
            return raw;
        }

        MemoryStream memoryStream = new MemoryStream();
        Ascii85Stream faked = new Ascii85Stream(memoryStream);

        Stream os;

        // Case-insensitive match; any other name, DCTDecode included, takes the JPEG branch.
        if ( pdfFilter[0].Equals("LZWDecode", StringComparison.CurrentCultureIgnoreCase) )
        {
            os = LzwEncoder.CreateStream(faked);

            SettingsStore encodeParam = new SettingsStore();
            // The background colour, the "YCbCr" caption and level 1 are passed to SaveImage for
            // the LZW path.
            encodeParam.SetColor(ColorOptions.ColorKey, ImageBackgrdColor);
            encodeParam.SetString(ColorOptions.CaptionKey, "YCbCr");
            encodeParam.SetInt(ColorOptions.LevelKey, 1);

            ImageCanvas.SaveImage(ibmp, ImageFormat.MemoryBmp, encodeParam, os);
        }
        else
        {
            os = faked;
            // JPEG data is written straight into the Ascii85 stream, with no LZW stage.
            ImageCanvas.SaveImage(ibmp, ImageFormat.Jpeg, constantPool.GetOwner(), os);
        }

        os.Dispose();
        faked.Dispose();    // closing required to flush the buffer of the filter streams ...
        
        memoryStream.Close();
        // MemoryStream.ToArray still returns the contents after Close.
        return memoryStream.ToArray();
    }

    private void WriteInlineEntry(String key, int value)
    {		
        PrintLine("/" + key + " " + value);
    }

    private void WriteInlineEntry(String key, AttributeValue name)
    {
        PrintLine("/" + key + " " + name);
    }

    private void WriteInlineEntry(String key, object[] o)
    {
        Print("/" + key + " [");

        for (int i = 0; i < o.Length; i++)
        {
            // Each element is written through its string conversion.
            Print(" " + o[i]); // String conversion
        }

        PrintLine("]");
    }

    /**
     * Draws the contour of a GraphicsPath element
     * @param path the element to be drawn
     */
    public bool DrawPath(GraphicsPath path) 
    {
        // Path drawing is passed to a PathWriter bound to this writer, and its result is returned.
        return new PathWriter(this).Draw(path) ;
    }

    public void SetGraphicsState(AttributeValue name)
    {
        PrintLine(name + " gs");
    }

    public void BeginText()
    {
        // Logs a nesting error but still writes BT and sets the flag.
        if (m_inText) Console.Error.WriteLine("already/wrong open Text");

        PrintLine("BT");
        m_inText = true;
    }

    public void EndText()
    {
        if (!m_inText) Console.Error.WriteLine("not open Text");

        PrintLine("ET");
        m_inText = false;
    }

}
