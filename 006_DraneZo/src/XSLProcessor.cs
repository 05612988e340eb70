/*
 * Loads a TeX source into a Document through DocumentLoader3 and turns what GraphicsRecorder2
 * captures into output. It also defines an SVG smooth cubic path segment, a walker that forwards
 * path callbacks to a print session, and a bit-level binary writer. The three TeXLoader entry
 * points first configure options.GetEngine() (title, font and layout adapters, filter, writer,
 * lock flag). They then run the loader and pass recorder.GetPoints() to PdfConversionHelper only
 * when that list is non-empty. BitWriter5 keeps one partially filled byte and a bit position that
 * every bit-level method shares; the byte reaches the stream only when eight bits accumulate or a
 * flush is requested, while byte-level methods write straight to the BinaryWriter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DraneZo;
using Path = System.IO.Path;

internal sealed class TeXLoader : PdfConversionHelper
{
    #region texml loading
    /// <summary>
    /// All engine settings are applied before DocumentLoader3 is constructed with that engine, and
    /// missing adapters are resolved against the .tex file's directory.
    /// </summary>
    internal static void LoadFromFile(string tex, Document doc, TeXLoadOptions options)
    {
        // The title is JobName when that is set, otherwise the file name without extension, e.g.
        // "docs/report.tex" gives "report".
        options.GetEngine().SetTitle(string.IsNullOrEmpty(options.JobName) ? System.IO.Path.GetFileNameWithoutExtension(tex) : options.JobName);
        string dir = Path.GetDirectoryName(tex);
        // Primary and secondary font adapters fall back to separate Diagnostics3 instances for the
        // same directory, and layout falls back to a FileSink there.
        options.GetEngine().SetPrimaryFont(options.GetInputAdapter() ?? new Diagnostics3(dir));
        options.GetEngine().SetLayout(options.GetOutputAdapter() ?? new FileSink(dir));
        options.GetEngine().SetSecondaryFont(options.GetRequiredInputAdapter() ?? new Diagnostics3(dir));
        options.GetEngine().SetFilter(new PdfPageLoader());
        // With terminal output off, engine output goes to a BufferedTextWriter instead.
        if (!options.ShowTerminalOutput)
            options.GetEngine().SetWriter(new BufferedTextWriter());
        options.GetEngine().SetIsLocked(options.Repeat);

        GraphicsRecorder2 recorder = new GraphicsRecorder2();
        DocumentLoader3 loader = new DocumentLoader3(tex, recorder, options.GetEngine());
        object[] args = new object[] { doc };
        // doc reaches this call only through the args array given to Evaluate; the loaded document
        // is read back from the loader on the next line.
        ReflectionBridge.InvokeBridge(loader, (bool)ResourceLoader7.GetInstance().Evaluate(ResourceLoader7.GetContext(), "?>+(hCi+''", args), StringDecoder2.GetString(1580706615));
        options.SetLoadResult(loader.GetDocument());
        // The recorder's captured items are saved as pages only when at least one exists.
        List<SizedItem> nodes = recorder.GetPoints();
        if (nodes.Count > 0)
            PdfConversionHelper.SaveDocumentPages(nodes, doc, options);
    }

    /// <summary>
    /// Unlike LoadFromFile, the options' adapters are set first even when null, and fallbacks are
    /// filled in afterwards from whatever the stream offers.
    /// </summary>
    internal static void LoadFromStream(Stream tex, Document doc, TeXLoadOptions options)
    {
        options.GetEngine().SetTitle(options.JobName);
        options.GetEngine().SetPrimaryFont(options.GetInputAdapter());
        options.GetEngine().SetSecondaryFont(options.GetRequiredInputAdapter());
        options.GetEngine().SetLayout(options.GetOutputAdapter());

        options.GetEngine().SetFilter(new PdfPageLoader());

        // Only a FileStream carries a file name, so the title and directory fallbacks apply only
        // in that case.
        FileStream fs = tex as FileStream;
        if (string.IsNullOrEmpty(options.JobName) && fs != null)
        {
            options.GetEngine().SetTitle(Path.GetFileNameWithoutExtension(fs.Name));
        }

        string texDir = null;
        if (fs != null)
        {
            texDir = Path.GetDirectoryName(fs.Name);

            if (options.GetEngine().GetPrimaryFont() == null)
                options.GetEngine().SetPrimaryFont(new Diagnostics3(texDir));

            if (options.GetEngine().GetLayout() == null)
                options.GetEngine().SetLayout(new FileSink(texDir));
        }

        // Order matters here: layout is filled in before the primary font because the primary font
        // can fall back to that same layout object, and the secondary font then falls back to the
        // primary. With no adapters and a non-file stream, all three end up as one
        // MemoryStreamStore.
        if (options.GetEngine().GetLayout() == null)
            options.GetEngine().SetLayout(new MemoryStreamStore());

        if (options.GetEngine().GetPrimaryFont() == null)
            options.GetEngine().SetPrimaryFont(options.GetEngine().GetLayout());

        if (options.GetEngine().GetSecondaryFont() == null)
            options.GetEngine().SetSecondaryFont(options.GetEngine().GetPrimaryFont());


        if (!options.ShowTerminalOutput)
            options.GetEngine().SetWriter(new BufferedTextWriter());
        options.GetEngine().SetIsLocked(options.Repeat);

        GraphicsRecorder2 recorder = new GraphicsRecorder2();
        DocumentLoader3 loader = new DocumentLoader3(tex, recorder, options.GetEngine());
        object[] args = new object[] { doc };
        ReflectionBridge.InvokeBridge(loader, (bool)ResourceLoader7.GetInstance().Evaluate(ResourceLoader7.GetContext(), "?>+(hCi+''", args), StringDecoder2.GetString(1580706615));

        options.SetLoadResult(loader.GetDocument());
        List<SizedItem> nodes = recorder.GetPoints();
        if (nodes.Count > 0)
            PdfConversionHelper.SaveDocumentPages(nodes, doc, options);
    }

    /// <summary>
    /// Always keeps layout in memory and buffers output, leaving title and font adapters as options
    /// already has them. Captured items are cleaned by ProcessNodes, then rendered to sized layers
    /// for options.TargetPage at options.GetPageSize(), with boxReplacement passed through.
    /// </summary>
    internal static void LoadStreamWithResources(System.IO.Stream tex, Document doc, TeXLoadOptions options, IList<PageAnnotationContext> boxReplacement)
    {
        options.GetEngine().SetLayout(new MemoryStreamStore());
        options.GetEngine().SetWriter(new BufferedTextWriter());
        options.GetEngine().SetFilter(new PdfPageLoader());

        GraphicsRecorder2 recorder = new GraphicsRecorder2();
        DocumentLoader3 loader = new DocumentLoader3(tex, recorder, options.GetEngine());
        object[] args = new object[] { doc };
        ReflectionBridge.InvokeBridge(loader, (bool)ResourceLoader7.GetInstance().Evaluate(ResourceLoader7.GetContext(), "?>+(hCi+''", args), StringDecoder2.GetString(1580706615));
        loader.GetDocument();
        List<SizedItem> nodes = recorder.GetPoints();
        // This runs before rendering, so removed elements never reach RenderPagesToSizedLayers.
        ProcessNodes(nodes);
        if (nodes.Count > 0)
            PdfConversionHelper.RenderPagesToSizedLayers(nodes, doc, options, options.TargetPage, options.GetPageSize(), boxReplacement);
    }

    private static void ProcessNodes(List<SizedItem> nodes)
    {
        foreach (SizedItem node in nodes)
        {
            ProcessNode(node);
        }
    }

    /// <summary>
    /// Removes the node's first child only when it is a single chain: a StyledElement3 holding a
    /// GraphicsPath2 with solid white stroke paint, holding a ClosedPath, holding a PointPath of
    /// exactly four points that spans (0,0) to (width,height). Any deviation returns and leaves the
    /// node unchanged.
    /// </summary>
    private static void ProcessNode(SizedItem node)
    {
        StyledElement3 element = node[0] as StyledElement3;
        if (element == null || element.GetChildCount() > 1)
            return;
        GraphicsPath2 group = element[0] as GraphicsPath2;
        if (group == null || group.GetChildCount() > 1)
            return;
        SolidFillBrush paint = group.GetStrokePaint() as SolidFillBrush;
        if (paint == null || paint.GetSource3() != ColorValue9.White)
            return;
        ClosedPath figure = group[0] as ClosedPath;
        if (figure == null || figure.GetChildCount() > 1)
            return;
        PointPath pointPath = figure[0] as PointPath;
        if (pointPath == null || pointPath.GetPoints().Count != 4)
            return;
        // Distinct coordinates are collected, and a rectangle has exactly two of each. E.g. points
        // (0,0), (612,0), (612,792), (0,792) on a 612 by 792 node give x {0, 612} and y {0, 792},
        // so the element is removed.
        IList<float> xValues = new List<float>();
        IList<float> yValues = new List<float>();
        foreach (PointF point in pointPath.GetPoints())
        {
            if (!xValues.Contains(point.X))
                xValues.Add(point.X);
            if (!yValues.Contains(point.Y))
                yValues.Add(point.Y);
        }
        if (xValues.Count != 2 || yValues.Count != 2)
            return;
        // Comparisons use exact float equality, so a rectangle that differs from the node's size
        // by rounding is kept.
        foreach (float x in xValues)
        {
            if (!x.Equals(0f) && !x.Equals(node.GetWidth()))
                return;
        }
        foreach (float y in yValues)
        {
            if (!y.Equals(0f) && !y.Equals(node.GetHeight()))
                return;
        }
        node.RemoveChild(element);
    }
    #endregion
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegCurvetoCubicSmoothAbs")]
[Scope(ElementKind.Dom)]
internal sealed class PathSegCubicSmoothAbs : PathSeg
{
    /// <summary>
    /// Type code 16 and a name string go to the base; the fields are set directly, so the shared
    /// check in the setters does not apply here.
    /// </summary>
    internal PathSegCubicSmoothAbs(float x, float y, float x2, float y2)
        : base(16, StringDecoder2.GetString(1580566002))
    {
        this.x = x;
        this.y = y;
        this.x2 = x2;
        this.y2 = y2;
    }

    float x;
    [Tag("x")]
    public float X
    {
        get { return x; }
        // A shared segment throws through ThrowError7 before anything changes; other assignments
        // go through SetProperty with the field passed by reference.
        set { if (IsShared()) ThrowHelper.ThrowError7(); ObservableModel.ObservableExtensions.SetProperty(this, ref x, value, StringDecoder2.GetString(1580565930)); }
    }

    float y;
    [Tag("y")]
    public float Y
    {
        get { return y; }
        set { if (IsShared()) ThrowHelper.ThrowError7(); ObservableModel.ObservableExtensions.SetProperty(this, ref y, value, StringDecoder2.GetString(1580565922)); }
    }

    float x2;
    [Tag("x2")]
    public float X2
    {
        get { return x2; }
        set { if (IsShared()) ThrowHelper.ThrowError7(); ObservableModel.ObservableExtensions.SetProperty(this, ref x2, value, StringDecoder2.GetString(1580466581)); }
    }

    float y2;
    [Tag("y2")]
    public float Y2
    {
        get { return y2; }
        set { if (IsShared()) ThrowHelper.ThrowError7(); ObservableModel.ObservableExtensions.SetProperty(this, ref y2, value, StringDecoder2.GetString(1580336783)); }
    }

    internal override object CreateInstance()
    {
        // Copies the four coordinates into a new segment.
        return new PathSegCubicSmoothAbs(x, y, x2, y2);
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal override PathSegCubicSmoothAbs AsLineToVerticalAbs()
    {
        return this;
    }
}

#region i/o
/// <summary>
/// Forwards each path command from the walker to the print session unchanged, in the order the
/// walker reports them.
/// </summary>
internal sealed class PathSinkForwarder : SvgPathWalker
{
    private readonly IPrintSession pen;

    public PathSinkForwarder(IPrintSession pen)
    {
        this.pen = pen;
    }

    protected override void OnMoveTo(PointF point)
    {
        pen.MoveTo(point);
    }

    protected override void OnLineTo(PointF point)
    {
        pen.LineTo(point);
    }

    protected override void OnCurveTo(PointF point1, PointF point2, PointF point3)
    {
        pen.CurveTo(point1, point2, point3);
    }

    protected override void OnClosePath()
    {
        pen.ClosePath();
    }
}

/// <summary>
/// Packs values most significant bit first into one pending byte, which is written out when full or
/// when a flush is requested.
/// </summary>
internal sealed class BitWriter5
{
    /// <summary>
    /// Pending partial byte; bits are ORed in from the top, so unused positions stay zero.
    /// </summary>
    byte write = 0;
    /// <summary>
    /// Number of bits already used in write, from 0 to 8; reaching 8 triggers a flush.
    /// </summary>
    int bitPointer = 0;
    System.IO.BinaryWriter writer;

    public BitWriter5(System.IO.Stream stream)
    {
        this.writer = new BinaryWriter(stream);
    }


    /// <summary>
    /// Byte-level writes go straight to the BinaryWriter and ignore pending bits, so a bit sequence
    /// should be flushed (FlushBits or a true flush flag) before them.
    /// </summary>
    public void WriteByte(int packedByte)
    {
        writer.Write((byte)packedByte);
    }

    public void WriteBytes(byte[] bytes)
    {
        writer.Write(bytes);
    }

    public void WriteInt16(int intbyte16)
    {
        writer.Write((short)intbyte16);
    }

    public void WriteInt32(int intbyte32)
    {
        writer.Write(intbyte32);
    }

    /// <summary>
    /// Converts with UnitConversion.DoubleToFixed and stores the result as a 32-bit integer.
    /// </summary>
    public void WriteFloat(double val)
    {
        WriteInt32(UnitConversion.DoubleToFixed(val));
    }

    /// <summary>
    /// bitPointer advances first, so the first flag in a byte sets 0x80 and the second sets 0x40;
    /// bit2 forces a flush afterwards.
    /// </summary>
    public void WriteFlag(bool bit1, bool bit2)
    {
        bitPointer++;
        if (bit1)
            write |= (byte)(1 << (8 - bitPointer));
        CheckBitPointer(bit2);
    }

    /// <summary>
    /// Writes a sign flag, then bitCount−1 bits in two's complement. E.g. bits −3 with bitCount 4:
    /// the flag is 1 and (0xFFFFFFFF − 3 + 1) &amp; 0x7 = 5, giving 1101, which is −3 in four bits;
    /// bits 5 gives 0101. With bitCount 1 or less, only the sign is written.
    /// </summary>
    public void WriteSigned(int bits, int bitCount, bool bit)
    {
        WriteFlag(bits < 0, false);
        if (bitCount <= 1)
            return;
        int absValue = (int)(bits < 0 ? 0xffffffffL + bits + 1L & 0xffffffffL >> (32 - bitCount + 1) : Math.Abs(bits)); //left bit is minus flag!
        WriteUnsigned(absValue, bitCount - 1, bit);
    }

    public void WriteUnsigned(int bits, int bitCount, bool bit)
    {
        byte[] val;
        // Splits bitCount into whole bytes plus a top partial byte, and shift is the number of
        // bits used from the most significant byte. E.g. bitCount 12 gives byteCount 2 and shift
        // 4, so the low 4 bits of val[1] and then all 8 of val[0] are written. bitCount 0 writes
        // nothing.
        int byteCount = bitCount / 8 + (bitCount % 8 > 0 ? 1 : 0);
        int shift = 8 + bitCount - byteCount * 8;

        val = new byte[4];
        // The bytes are little-endian, so val[byteCount−1] is the most significant, and the loop
        // counts down to emit bits most significant first.
        UtilityHelpers.WriteInt32LittleEndian(bits, val, 0);

        int start = byteCount - 1;
        for (int i = start; i >= 0; i--)
        {
            if (i == start)
                WriteByte(val[i], shift, false);
            else
                WriteByte(val[i], 8, false);
        }
        CheckBitPointer(bit);
    }

    public void WriteFixed(double val, int bitCount, bool bit)
    {
        // Sixteen bits hold the fraction, so at least one more bit is needed for the signed
        // integer part.
        if (bitCount < 17) throw new ArgumentException(StringDecoder2.GetString(1580885957));
        bool isMinus = val < 0;
        if (val < 0)
            val = 2147483647 + val + 1;

        // E.g. val 1.5 with bitCount 18 gives dec 1 and fract 0.5 × 65536 = 32768, written as a
        // 2-bit signed 1 and then 16 bits of 0x8000.
        int dec = (int)val;
        int fract = (int)((val - dec) * 65536);
        if (isMinus)
            dec -= int.MaxValue;

        int decCount = bitCount - 16;

        WriteSigned(dec, decCount, false);
        WriteUnsigned(fract, 16, false);
        CheckBitPointer(bit);
    }

    /// <summary>
    /// (b &lt;&lt; (8 − bits)) moves the low bits of b to the top, and &gt;&gt; bitPointer places
    /// them after the used bits. When they don't all fit, the full byte is flushed and the loop
    /// continues with the rest. E.g. at bitPointer 6 with 5 bits, 2 bits fill this byte and 3 start
    /// the next.
    /// </summary>
    private void WriteByte(byte b, int bits, bool alwaysWriteBits)
    {
        while (bits > 0)
        {
            write |= (byte)((b << (8 - bits)) >> bitPointer);
            int prevBitPointer = bitPointer;
            bitPointer += bits < 8 - bitPointer ? bits : 8 - bitPointer;
            bits -= bitPointer - prevBitPointer;
            CheckBitPointer(false);
        }
        CheckBitPointer(alwaysWriteBits);
    }

    /// <summary>
    /// Pads a partial byte with zero bits up to bit 7 (the last position is already zero), writes
    /// it and resets; it does nothing when no bits are pending.
    /// </summary>
    public void FlushBits()
    {
        if (bitPointer != 0)
        {
            if (bitPointer != 8)
                WriteUnsigned(0, 8 - bitPointer - 1, false);
            writer.Write(write);
            write = 0;
            bitPointer = 0;
        }
    }

    private void CheckBitPointer(bool alwaysWriteBits)
    {
        // Flushes when the byte is full, or when a flush was requested and any bits are pending.
        if (alwaysWriteBits && bitPointer != 0 || bitPointer == 8)
            FlushBits();
    }

    public void WriteString(String str)
    {
        // The string is written as UTF-8 with a zero byte terminator.
        byte[] tmpByteArray = System.Text.Encoding.UTF8.GetBytes(str);
        writer.Write(tmpByteArray);
        writer.Write((byte)0);
    }

    /// <summary>
    /// Red, green and blue take one byte each; the cast keeps only the low 8 bits.
    /// </summary>
    public void WriteFlagsBody(ColorValue9 color)
    {
        writer.Write((byte)color.GetRed());
        writer.Write((byte)color.GetGreen());
        writer.Write((byte)color.GetBlue());
    }

    /// <summary>
    /// RGB first, then alpha.
    /// </summary>
    public void WriteFlagsWithTrailer(ColorValue9 color)
    {
        WriteFlagsBody(color);
        writer.Write((byte)color.GetAlpha());
    }

    /// <summary>
    /// Alpha first, then RGB.
    /// </summary>
    public void WriteTrailerWithFlags(ColorValue9 color)
    {
        writer.Write((byte)color.GetAlpha());
        WriteFlagsBody(color);
    }

    /// <summary>
    /// Writes a 5-bit size, then four signed values of that size, ending on a byte boundary. E.g. a
    /// largest magnitude of 100: log2 truncates to 6, plus 1 is 7, plus the sign bit makes 8 bits
    /// per value.
    /// </summary>
    public void WriteQuad(int minX, int maxX, int minY, int maxY)
    {
        int bits = RequiredBits(new int[] { minX, maxX, minY, maxY });
        // A 5-bit field holds sizes from 0 to 31.
        WriteUnsigned(bits, 5, false);
        WriteSigned(minX, bits, false);
        WriteSigned(maxX, bits, false);
        WriteSigned(minY, bits, false);
        WriteSigned(maxY, bits, true);
    }

    /// <summary>
    /// The scale and rotate pairs are optional, each after a presence flag. The translation is
    /// always written as rounded integers, and its final write flushes to a byte boundary.
    /// </summary>
    public void WriteTransform(TransformMatrix4 matrix)
    {
        bool writeScale = matrix.GetScaleX() != 1 || matrix.GetScaleY() != 1;
        bool writeRotate = matrix.GetRotate0() != 0 || matrix.GetRotate1() != 0;

        WriteFlag(writeScale, false);

        if (writeScale)
            WriteMatrix(matrix.GetScaleX(), matrix.GetScaleY());

        WriteFlag(writeRotate, false);

        if (writeRotate)
            WriteMatrix(matrix.GetRotate0(), matrix.GetRotate1());

        int offsetX = UtilityHelpers.RoundToInt(matrix.GetTranslateX());
        int offsetY = UtilityHelpers.RoundToInt(matrix.GetTranslateY());

        int bits = RequiredBits(new int[] { offsetX, offsetY });
        WriteUnsigned(bits, 5, false);
        WriteSigned(offsetX, bits, false);
        WriteSigned(offsetY, bits, true);
    }

    private void WriteMatrix(float sx, float sy)
    {
        //for luck with zero values with negative sign
        sx = sx < 0 ? sx - 1 : sx;
        sy = sy < 0 ? sy - 1 : sy;

        int x = (int)sx;
        int y = (int)sy;

        // Integer bits with sign come from the truncated values, plus 16 fraction bits. E.g. sx
        // 2.0 and sy 0.5 give integers 2 and 0, which need 3 bits, so each value takes 19 bits.
        int bits = RequiredBits(new int[] { x, y }) + 16; //additional 16 bits for float value

        WriteUnsigned(bits, 5, false);
        WriteFixed(sx, bits, false);
        WriteFixed(sy, bits, false);
    }

    public void WriteEnumAndIndex(ContentType2 tag, int recordHeader)
    {
        int value = 0;
        // The tag fills the upper 10 bits of the 16-bit value and the low 6 bits are all set; the
        // 32-bit recordHeader follows.
        value |= ((int)tag << 6);
        value |= 63;//max

        WriteInt16((short)value);
        WriteInt32(recordHeader);
    }

    /// <summary>
    /// Bits for the largest magnitude plus one sign bit. E.g. {5, −3}: the maximum is 5, log2 of 5
    /// truncates to 2, plus 1 is 3, and the sign makes 4. int.MinValue makes Math.Abs throw
    /// OverflowException.
    /// </summary>
    public static int RequiredBits(int[] values)
    {
        uint[] val = new uint[values.Length];
        for (int i = 0; i < values.Length; i++)
            val[i] = (uint)Math.Abs(values[i]);
        return RequiredBits(val) + 1; //+1 sign bit
    }

    /// <summary>
    /// Takes the maximum and returns floor(log2) + 1, so zero needs 1 bit; values[0] is read first,
    /// so an empty array throws.
    /// </summary>
    public static int RequiredBits(uint[] values)
    {
        uint val = values[0];
        for (int i = 0; i < values.Length; i++)
            val = Math.Max(val, values[i]);

        return (val == 0 ? 0 : (int)Math.Log(val, 2)) + 1;
    }

    /// <summary>
    /// Writing through the returned BinaryWriter bypasses any pending bits, as the byte-level
    /// methods do.
    /// </summary>
    public System.IO.BinaryWriter GetWriter()
    {
        return writer;
    }
}
#endregion
