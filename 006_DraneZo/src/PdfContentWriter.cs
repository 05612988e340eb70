/*
 * Turns drawing, text and image commands into text lines and writes them as bytes into a stream,
 * passing them through a chain of encoding streams before they reach the underlying output. The
 * first byte written triggers a one-time setup. That setup records the filter names, hands over to
 * the base class's Close4, and builds the chain, which ends in a counting stream over Output. Each
 * command method formats its numbers, joins them with a shared separator string, adds a trailing
 * string, and sends the text through WriteLine or WriteRaw into WriteBytes. Image methods encode
 * pixel data into memory first, sometimes trying two encodings and keeping the smaller one, then
 * write the finished bytes. Close4 closes one open state level, flushes and closes the chain, and
 * ends the stream.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

internal sealed class PdfContentWriter : SectionWriter5, Builder2 {
    private String __file;
    private bool __doClose;
    private BlockWriter2 __stream;
    /// <summary>
    /// True until the first byte is written; __initFileStream checks it so the dictionary entries
    /// and chain setup happen only once.
    /// </summary>
    private bool __needsInit;
    /// <summary>
    /// The encoding chain: index 0 is where bytes enter, and the last element is always
    /// __consoleStream; each earlier element wraps the one after it.
    /// </summary>
    private Stream[] __outputs;
    /// <summary>
    /// Counts the bytes that reach Output after every encoding; it exists only once
    /// __initFileStream has run.
    /// </summary>
    private CountingStream2 __consoleStream;
    private string[] __filters;
    /// <summary>
    /// Number of SaveState calls not yet matched by PopState; RestoreState will not go below zero.
    /// </summary>
    private int __indLevel = 0;
    /// <summary>
    /// Position recorded by MarkPosition; zero means no mark, so a mark taken at position 0 cannot
    /// be told apart from no mark.
    /// </summary>
    private long __saveStreamPos = 0L;
    /// <summary>
    /// Set by SetFontAndSize and only read by the text-showing methods, which report to the error
    /// stream if it is false.
    /// </summary>
    private bool __inTextBlock = false;
    private bool __inTextObject = false;
    private bool __inCompressedStream = false;

    /// <summary>
    /// A null stream is reported to the error stream but does not stop construction. No bytes are
    /// written here; setup waits until the first byte.
    /// </summary>
    internal PdfContentWriter(CrossReferenceWriter context, Emitter3 emitter, String name, BlockWriter2 stream, string[] filters)
        : base(context, emitter) {
        this.__file = name;
        this.__stream = stream;
        if (__stream == null) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580232498));
        }
        __doClose = true;
        __needsInit = true;
        __filters = filters;
    }

    private void __initFileStream() {
        __initFileStream(__filters);
    }

    /// <summary>
    /// The filter list is written into the dictionary before base.Close4 runs. Otherwise the entry
    /// would come after the part the base class finishes. After that, a marker goes straight to
    /// Output, before the counting stream exists, so the marker is not counted by GetByteCount. The
    /// image methods pass null here, which skips the list entry and builds a chain holding only the
    /// counting stream.
    /// </summary>
    private void __initFileStream(string[] filters) {
        if (__needsInit) {
            Handle[] fileFilters = __filterNames(filters);
            if (fileFilters != null) {
                WriteList(StringDecoder2.GetString(1580232699), fileFilters);
            }
            base.Close4();
            this.__needsInit = false;
            Output.JMVa4YeXb7ekC(StringDecoder2.GetString(1580232590));
            __consoleStream = new CountingStream2(Output);
            __outputs = __initDecodeFilters(__consoleStream, filters);
        }
    }

    /// <summary>
    /// Every byte goes to the start of the chain, so it passes through each filter in turn. Setup
    /// happens lazily on the first call.
    /// </summary>
    internal void WriteByte2(byte b) {
        __initFileStream();
        __outputs[0].WriteByte(b);
    }

    /// <summary>
    /// Writes one byte at a time through WriteByte2, so the init check runs for each byte but does
    /// its work only on the first.
    /// </summary>
    internal void WriteBytes(byte[] buf) {
        for (int i = 0, n = buf.Length; i < n; ++i) {
            WriteByte2(buf[i]);
        }
    }

    /// <summary>
    /// Reverses the order and adds a fixed suffix to each name. For example, filters {A, B} give
    /// {B+suffix, A+suffix}. Data written to the chain is encoded by A and then by B, so the last
    /// encoding applied is listed first. Null or empty input gives null, which __initFileStream
    /// takes as no list entry.
    /// </summary>
    private static Handle[] __filterNames(string[] filters) {
        Handle[] filterNames = null;
        if (filters != null && filters.Length > 0) {
            filterNames = new Handle[filters.Length];
            for (int i = 0; i < filterNames.Length; i++) {
                filterNames[i] = new Handle(filters[filters.Length - i - 1] + StringDecoder2.GetString(1580232604));
            }
        }
        return filterNames;
    }

    /// <summary>
    /// Builds the chain from the output backwards, so each filter wraps the stream after it. For
    /// filters {A, B} the array has three slots: slot 2 is the output, slot 1 wraps the output with
    /// B, and slot 0 wraps slot 1 with A. With no filters, the array holds only the output.
    /// </summary>
    private static Stream[] __initDecodeFilters(Stream output, string[] filters) {
        Stream[] fileWriters;
        if (filters != null && filters.Length > 0) {
            fileWriters = new Stream[filters.Length + 1];
            fileWriters[fileWriters.Length - 1] = output;
            for (int i = fileWriters.Length - 2; i >= 0; i--) {
                if (filters[i].Equals(StringDecoder2.GetString(1580232595))) {
                    fileWriters[i] = new DeflateStreamWrapper(fileWriters[i + 1]);
                } else if (filters[i].Equals(StringDecoder2.GetString(1580205302))) {
                    fileWriters[i] = new Ascii85Stream(fileWriters[i + 1]);
                } else if (filters[i].Equals(StringDecoder2.GetString(1580205282))) {
                    fileWriters[i] = Compressor.WrapStream(fileWriters[i + 1]);
                } else if (filters[i].Equals(StringDecoder2.GetString(1580207639))) {
                    fileWriters[i] = fileWriters[i + 1];
                } else {
                    System.Console.Error.WriteLine(StringDecoder2.GetString(1580232608) + filters[i]);
                }
            }
        } else {
            fileWriters = new Stream[1];
            fileWriters[0] = output;
        }
        return fileWriters;
    }

    /// <summary>
    /// Goes from index 0 outward, so each wrapper flushes its buffered data into the next one
    /// before that one is closed. Streams that implement IResettable2 are reset, not closed. The
    /// last stream, the counting stream over Output, is only flushed, because Close4 still writes
    /// to Output afterwards.
    /// </summary>
    private static void __closeFiles(Stream[] files) {
        if (files != null) {
            for (int i = 0; i < files.Length - 1; i++) {
                files[i].Flush();
                if ((object)files[i] is IResettable2) {
                    ((IResettable2)(object)files[i]).Reset();
                } else {
                    files[i].Close();
                }
            }
            files[files.Length - 1].Flush();
        }
    }

    private void __write(string s) {
        WriteBytes(FormatDefaults.TextEncoding.GetBytes(s));
    }

    /// <summary>
    /// Only a single open save level is closed automatically here. At a deeper level nothing is
    /// popped. The end marker and the calls on Output and __stream follow the chain closing, so
    /// they come after every encoded byte.
    /// </summary>
    internal override void Close4() {
        if (__indLevel == 1) {
            PopState();
        }
        __closeFiles(__outputs);
        __outputs = null;
        Output.JMVa4YeXb7ekC(StringDecoder2.GetString(1580232283));
        Output.b956yzzBe5ISD0hjzTP8rl();
        __stream.End();
        __doClose = false;
    }

    internal string GetStreamName() {
        return this.__file;
    }

    /// <summary>
    /// Returns the size after encoding, as counted on the way into Output, not the number of bytes
    /// passed to WriteBytes.
    /// </summary>
    public int GetByteCount() {
        return __consoleStream.GetBytesWritten();
    }

    public void WriteRaw(string s) {
        __write(s);
    }

    public void WriteLine(string s) {
        __write(s);
        __write(FormatDefaults.LineSeparator);
    }

    /// <summary>
    /// Adds a fixed prefix to the text and writes it as one line.
    /// </summary>
    public void WriteComment(string s) {
        WriteLine(StringDecoder2.GetString(1580287007) + s);
    }

    /// <summary>
    /// Each call must be matched by RestoreState or PopState. Close4 closes one level left open.
    /// </summary>
    public void SaveState() {
        WriteLine(StringDecoder2.GetString(1580565555));
        __indLevel++;
    }

    public void RestoreState() {
        if (__indLevel <= 0) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580232298));
        } else {
            PopState();
        }
    }

    /// <summary>
    /// Does not check the level, unlike RestoreState. Close4 calls it only when exactly one level
    /// is open.
    /// </summary>
    internal void PopState() {
        __indLevel--;
        WriteLine(StringDecoder2.GetString(1580566010));
    }

    /// <summary>
    /// The last chain element is __consoleStream in both branches of __initFileStream. The checks
    /// here guard the cases where the chain has not been built yet or has already been set to null
    /// by Close4.
    /// </summary>
    internal void FinalizeCounter() {
        if (__outputs != null &&
            __outputs[__outputs.Length - 1] != null &&
            (object)__outputs[__outputs.Length - 1] is CountingStream2) {
            ((CountingStream2)(object)__outputs[__outputs.Length - 1]).nUfi7bHwExqranFU5z6ZH();
        }
    }

    /// <summary>
    /// Matrix.Elements returns the six values in the order m11, m12, m21, m22, dx, dy, and they are
    /// passed on in that order.
    /// </summary>
    public void ConcatMatrix(Matrix m) {
        ConcatMatrix(m.Elements[0], m.Elements[1], m.Elements[2], m.Elements[3], m.Elements[4], m.Elements[5]);
    }

    public void ConcatMatrix(double a, double b, double c, double d, double e, double f) {
        WriteLine(TextFormatter2.FormatDouble(a) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(e) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(f) +
            StringDecoder2.GetString(1580232219));
    }

    public void SetLineWidth(double width) {
        WriteLine(TextFormatter2.FormatDouble(width) + StringDecoder2.GetString(1580207029));
    }

    public void SetLineCap(int i) {
        WriteLine(i.ToString() + StringDecoder2.GetString(1580232237));
    }

    public void SetLineJoin(int i) {
        WriteLine(i.ToString() + StringDecoder2.GetString(1580232228));
    }

    public void SetMiterLimit(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580206704));
    }

    /// <summary>
    /// Writes an opening string, each array value with the separator before it, then a closing
    /// string with the phase value and a suffix, all on one line. An empty array writes only the
    /// opening and closing parts.
    /// </summary>
    public void SetDashPattern(int[] arrayPDF, double d) {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < arrayPDF.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(arrayPDF[i]));
        }
        WriteLine(StringDecoder2.GetString(1580264450) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580206603));
    }

    /// <summary>
    /// Same output format as the int overload, for fractional dash lengths.
    /// </summary>
    public void SetDashPattern(double[] arrayPDF, double d) {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < arrayPDF.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(arrayPDF[i]));
        }
        WriteLine(StringDecoder2.GetString(1580264450) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580206603));
    }

    public void SetFlatness(double flatness) {
        WriteLine(TextFormatter2.FormatDouble(flatness) + StringDecoder2.GetString(1580232255));
    }

    /// <summary>
    /// When the tag is not null, the line is the tag's text followed by a fixed suffix.
    /// </summary>
    public void SetFontName(Handle tag) {
        WriteLine(
            (!(tag != null))
            ? null
            : tag.ToString() + StringDecoder2.GetString(1580232246)
        );
    }

    public void SetTextMatrix(double a, double b, double c, double d, double e, double f) {
        WriteLine(TextFormatter2.FormatDouble(a) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(e) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(f) +
            StringDecoder2.GetString(1580232392));
    }

    /// <summary>
    /// The three rectangle methods AppendRectangle, DrawRectangle and StrokeRectangle write the
    /// same four numbers and differ only in the trailing string.
    /// </summary>
    public void AppendRectangle(double a, double b, double c, double d) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580210551));
    }

    public void DrawRectangle(double a, double b, double c, double d) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580232387));
    }

    public void MoveTo(double x, double y) {
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580246436));
    }

    public void LineTo(double x, double y) {
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580246463));
    }

    public void ClosePath() {
        WriteLine(StringDecoder2.GetString(1580719636));
    }

    public void StrokeRectangle(double a, double b, double c, double d) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580246454));
    }

    public void StrokePath() {
        WriteLine(StringDecoder2.GetString(1580566002));
    }

    public void FillPath() {
        WriteLine(StringDecoder2.GetString(1580565707));
    }

    public void FillPathEvenOdd() {
        WriteLine(StringDecoder2.GetString(1580565539));
    }

    public void EndPath() {
        WriteLine(StringDecoder2.GetString(1580207276));
    }

    public void ClipPath() {
        WriteLine(StringDecoder2.GetString(1580727562));
    }

    public void ClipPathEvenOdd() {
        WriteLine(StringDecoder2.GetString(1580232410));
    }

    public void CloseAndStrokePath() {
        WriteLine(StringDecoder2.GetString(1580711592));
    }

    public void FillAndStrokePath() {
        WriteLine(StringDecoder2.GetString(1580232429));
    }

    public void CloseFillAndStrokePath() {
        WriteLine(StringDecoder2.GetString(1580711603));
    }

    public void ClosePathAndFill() {
        WriteLine(StringDecoder2.GetString(1580565906));
    }

    public void BeginText() {
        WriteLine(StringDecoder2.GetString(1580207020));
    }

    /// <summary>
    /// Records the position of the last chain stream. RewindToMark moves that stream back there, so
    /// anything written after the mark is replaced by later writes.
    /// </summary>
    public void MarkPosition() {
        __saveStreamPos = __outputs[__outputs.Length - 1].Position;
    }

    public bool HasMark() {
        return __saveStreamPos > 0L;
    }

    /// <summary>
    /// Clears the mark after rewinding, so a second rewind needs a new MarkPosition.
    /// </summary>
    public void RewindToMark() {
        __outputs[__outputs.Length - 1].Position = __saveStreamPos;
        ClearMark();
    }

    public void ClearMark() {
        __saveStreamPos = 0L;
    }

    /// <summary>
    /// Opening twice, or closing when nothing is open, is only reported to the error stream. The
    /// marker is written in any case, and the flag is set again.
    /// </summary>
    public void BeginMarkedContent() {
        if (__inTextObject) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580232420));
        }
        WriteLine(StringDecoder2.GetString(1580250140));
        __inTextObject = true;
    }

    public void EndMarkedContent() {
        if (!__inTextObject) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580232343));
        }
        WriteLine(StringDecoder2.GetString(1580271668));
        __inTextObject = false;
    }

    public void SetCharSpacing(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580231001));
    }

    public void SetWordSpacing(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580230995));
    }

    public void SetHorizontalScale(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580231013));
    }

    public void SetLeading(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580231039));
    }

    /// <summary>
    /// A null font adds nothing to the concatenation, so only the separator, size and suffix are
    /// written. Setting __inTextBlock here is what the text-showing methods check, and nothing in
    /// this class clears it.
    /// </summary>
    public void SetFontAndSize(Handle font, double size) {
        WriteLine((font == null
            ? null
            : font.ToString()) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(size) + StringDecoder2.GetString(1580231025));
        __inTextBlock = true;
    }

    public void SetRenderMode(int i) {
        WriteLine(i.ToString() + StringDecoder2.GetString(1580230923));
    }

    public void SetRise(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580230941));
    }

    public void MoveTextPosition(double x, double y) {
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580230935));
    }

    public void MoveTextToNextLine(double x, double y) {
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580230953));
    }

    public void CurveTo(double a, double b, double c, double d, double e, double f) {
        WriteLine(TextFormatter2.FormatDouble(a) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(e) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(f) +
            StringDecoder2.GetString(1580230947));
    }

    public void EndText() {
        WriteLine(StringDecoder2.GetString(1580230965));
    }

    /// <summary>
    /// Both state checks only report to the error stream; the text is escaped and written either
    /// way.
    /// </summary>
    public void ShowText(string s) {
        if (!__inTextBlock) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231116));
        }
        if (!__inTextObject) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231050));
        }
        WriteLine(StringDecoder2.GetString(1580704169) + TextFormatter2.EscapeParens(s) + StringDecoder2.GetString(1580230749));
    }

    public void ShowEscapedText(string s) {
        if (!__inTextBlock) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231116));
        }
        if (!__inTextObject) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231050));
        }
        WriteLine(StringDecoder2.GetString(1580704169) + TextFormatter2.EscapeParens(s) + StringDecoder2.GetString(1580230742));
    }

    /// <summary>
    /// Writes the two numbers and the escaped string in one line, so the position and the text go
    /// out together.
    /// </summary>
    public void ShowTextAt(double x, double y, string s) {
        if (!__inTextBlock) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231116));
        }
        if (!__inTextObject) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231050));
        }
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580210666) +
            TextFormatter2.EscapeParens(s) + StringDecoder2.GetString(1580230760));
    }

    /// <summary>
    /// Strings are escaped and wrapped in delimiter strings, ints are written as digits, and
    /// doubles use the invariant culture so the decimal separator is a period in any locale. Any
    /// other element type is reported to the error stream and skipped, and the rest of the array is
    /// still written.
    /// </summary>
    public void ShowText(Object[] a) {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < a.Length; ++i) {
            Object d = a[i];
            if (d is String) {
                WriteRaw(StringDecoder2.GetString(1580210666) + TextFormatter2.EscapeParens(d.ToString()) + StringDecoder2.GetString(1580704161));
            } else if (d is int intValue) {
                WriteRaw(StringDecoder2.GetString(1580706615) + intValue.ToString());
            } else if (d is double doubleValue) {
                WriteRaw(StringDecoder2.GetString(1580706615) + doubleValue.ToString(CultureInfo.InvariantCulture));
            } else {
                System.Console.Error.WriteLine(StringDecoder2.GetString(1580230754));
            }
        }
        WriteLine(StringDecoder2.GetString(1580230865));
    }

    /// <summary>
    /// Each glyph code becomes its own delimited group of two escaped bytes. Bits above the low 16
    /// are lost to the byte casts, so 0x10141 writes the same bytes as 0x0141.
    /// </summary>
    public void ShowGlyphs(int[] arrayPDF) {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < arrayPDF.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580210666));
            // Each glyph is written as two bytes, high byte first. For example, 0x0141 gives the
            // bytes 0x01 and 0x41.
            // A byte of 13 gets its own sequence instead of a raw carriage-return byte.
            if (((arrayPDF[i] >> 8) & 0xFF) == 13) {
                WriteRaw(StringDecoder2.GetString(1580250675));
            } else {
                TextFormatter2.WriteEscapedByte((byte)(arrayPDF[i] >> 8), this);
            }
            if ((arrayPDF[i] & 0xFF) == 13) {
                WriteRaw(StringDecoder2.GetString(1580250675));
            } else {
                TextFormatter2.WriteEscapedByte((byte)arrayPDF[i], this);
            }
            WriteRaw(StringDecoder2.GetString(1580704161));
        }
        WriteLine(StringDecoder2.GetString(1580230890));
    }

    public void SetGlyphWidth(double x, double y) {
        WriteLine(TextFormatter2.FormatDouble(x) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(y) + StringDecoder2.GetString(1580230910));
    }

    public void SetGlyphWidth(double a, double b, double c, double d, double e, double f) {
        WriteLine(TextFormatter2.FormatDouble(a) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(e) +
            StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(f) +
            StringDecoder2.GetString(1580230896));
    }

    public void ShowObject(Handle d) {
        WriteLine(d == null
            ? null
            : d.ToString() + StringDecoder2.GetString(1580230794));
    }

    public void ShowObjectLine(Handle d) {
        WriteLine(d == null
            ? null
            : d.ToString() + StringDecoder2.GetString(1580230812));
    }

    /// <summary>
    /// Puts the separator before each value and uses the invariant culture, unlike the WithName
    /// variants, which use FormatDouble and put the separator after each value.
    /// </summary>
    public void ShowNumbers(double[] values) {
        for (int i = 0; i < values.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580706615) + values[i].ToString(CultureInfo.InvariantCulture));
        }
        WriteLine(StringDecoder2.GetString(1580230806));
    }

    public void ShowNumbersLine(double[] values) {
        for (int i = 0; i < values.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580706615) + values[i].ToString(CultureInfo.InvariantCulture));
        }
        WriteLine(StringDecoder2.GetString(1580230827));
    }

    /// <summary>
    /// Null values write only the name and the suffix; a null name adds nothing to the
    /// concatenation.
    /// </summary>
    public void ShowNumbersWithName(double[] values, Handle name) {
        if (values != null) {
            for (int i = 0; i < values.Length; i++) {
                WriteRaw(TextFormatter2.FormatDouble(values[i]) + StringDecoder2.GetString(1580706615));
            }
        }
        WriteLine((name == null
            ? null
            : name.ToString()) + StringDecoder2.GetString(1580230806));
    }

    public void ShowNumbersWithNameLine(double[] values, Handle name) {
        if (values != null) {
            for (int i = 0; i < values.Length; i++) {
                WriteRaw(TextFormatter2.FormatDouble(values[i]) + StringDecoder2.GetString(1580706615));
            }
        }
        WriteLine((name == null
            ? null
            : name.ToString()) + StringDecoder2.GetString(1580230827));
    }

    public void ShowNumber(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580230844));
    }

    public void ShowNumberLine(double d) {
        WriteLine(TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580230839));
    }

    public void ShowVector(double a, double b, double c) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580231502));
    }

    public void ShowVectorLine(double a, double b, double c) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580231488));
    }

    public void ShowRect(double a, double b, double c, double d) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580231514));
    }

    public void ShowRectLine(double a, double b, double c, double d) {
        WriteLine(TextFormatter2.FormatDouble(a) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(b) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(c) + StringDecoder2.GetString(1580706615) + TextFormatter2.FormatDouble(d) + StringDecoder2.GetString(1580231533));
    }

    public void ShowSpecial(Handle d) {
        WriteLine(d == null
            ? null
            : d.ToString() + StringDecoder2.GetString(1580231524));
    }

    /// <summary>
    /// __imageToBytes runs first because it may set filters[0]; __filterNames then reads the chosen
    /// name. For 1-bit indexed images, the earlier bytes are replaced by bit-packed pixel data,
    /// which is compressed and then Ascii85-encoded into memory. The image bytes are already
    /// encoded, so __initFileStream(null) builds a chain with no filters and the bytes reach Output
    /// unchanged.
    /// </summary>
    public void DrawImage(Bitmap isrc, Color maskc, string[] filters) {
        byte[] bytes = __imageToBytes(isrc, maskc, filters);
        Handle[] correctF = __filterNames(filters);
        Write(StringDecoder2.GetString(1580725513), ((Image)isrc).Width);
        Write(StringDecoder2.GetString(1580722793), ((Image)isrc).Height);
        if (((Image)isrc).PixelFormat == PixelFormat.Format1bppIndexed) {
            bytes = BitmapPacker.ToBitPackedBytes(isrc);
            MemoryStream ms1 = new MemoryStream();
            Ascii85Stream output = new Ascii85Stream(ms1);
            // Compressor wraps the Ascii85 stream, so data is compressed first and the result is
            // then Ascii85-encoded before landing in ms1.
            Stream os = Compressor.WrapStream(output);
            os.Write(bytes, 0, bytes.Length);
            os.Close();
            // MemoryStream.ToArray still returns the contents after the stream has been closed.
            bytes = ms1.ToArray();
            Write(StringDecoder2.GetString(1580231550), 1);
            Write(StringDecoder2.GetString(1580231431), true);
        } else {
            Write(StringDecoder2.GetString(1580231550), 8);
            Write(StringDecoder2.GetString(1580231921), Context.CreateName(StringDecoder2.GetString(1580633129)));
        }
        Object[] d = correctF;
        WriteList(StringDecoder2.GetString(1580232699), d);
        __initFileStream(null);
        WriteBytes(bytes);
    }

    /// <summary>
    /// Unlike DrawImage, this encodes straight into the chain instead of into memory. The chain is
    /// built with no filters, so __outputs[0] is the counting stream itself.
    /// </summary>
    public void EmbedImage(Bitmap surrogate, string[] filters) {
        Object[] d;
        Handle[] correctF = __filterNames(filters);
        Write(StringDecoder2.GetString(1580725513), ((Image)surrogate).Width);
        Write(StringDecoder2.GetString(1580722793), ((Image)surrogate).Height);
        Write(StringDecoder2.GetString(1580231550), 8);
        Write(StringDecoder2.GetString(1580231921), Context.CreateName(StringDecoder2.GetString(1580633118)));
        d = correctF;
        WriteList(StringDecoder2.GetString(1580232699), d);
        __initFileStream(null);
        Ascii85Stream mso = new Ascii85Stream(__outputs[0]);
        Stream enc = Compressor.WrapStream(mso);
        LayeredDictionary ie = new LayeredDictionary();
        ie.SetColor(EncoderSettings.BackgroundColorKey, Color.Empty);
        ie.SetText(EncoderSettings.FormatKey, StringDecoder2.GetString(1580727373));
        ie.SetInt(EncoderSettings.QualityKey, 1);
        BitmapGraphicsContext.SaveImage(surrogate, ImageFormat.MemoryBmp, ie, enc);
        // enc is disposed before mso so the compressor's remaining output reaches the Ascii85
        // layer before that layer ends.
        enc.Dispose();
        mso.Dispose();
    }

    /// <summary>
    /// Writes the image inside the content itself: an opening line, one line per entry, a raw
    /// marker, the encoded bytes, then a closing line. Because WriteBytes goes through the chain,
    /// the filters given to the constructor apply to these bytes as well.
    /// </summary>
    public void WriteImageInline(Bitmap image, System.Drawing.Color maskColor, string[] filters) {
        byte[] bytes = __imageToBytes(image, maskColor, filters);

        WriteLine(StringDecoder2.GetString(1580231447));
        __addInlineImageEntry(StringDecoder2.GetString(1580725513), ((Image)image).Width);
        __addInlineImageEntry(StringDecoder2.GetString(1580722793), ((Image)image).Height);
        __addInlineImageEntry(StringDecoder2.GetString(1580231921), Context.CreateName(StringDecoder2.GetString(1580633129)));
        __addInlineImageEntry(StringDecoder2.GetString(1580231550), 8);
        Handle[] correctF = __filterNames(filters);
        Object[] d = correctF;
        __addInlineImageEntry(StringDecoder2.GetString(1580232699), d);
        WriteRaw(StringDecoder2.GetString(1580231470));
        WriteBytes(bytes);
        WriteLine(StringDecoder2.GetString(1580231456));
    }

    /// <summary>
    /// Needs a filters array with at least one element, and may overwrite filters[0] for the
    /// caller. When filters[0] is null, an image with an alpha format and an empty mask color
    /// always takes the compressor encoding. Otherwise both encodings are tried, and the JPEG
    /// result is kept only if it is under half the size; with a 1000-byte compressed result, JPEG
    /// wins at 499 bytes but not at 500. The recursive calls set filters[0] first, so they take the
    /// else branch and do not recurse again.
    /// </summary>
    private byte[] __imageToBytes(Bitmap a, Color b, string[] filters) {
        byte[] bytes;
        if (filters[0] == null) {
            if (Image.IsAlphaPixelFormat(((Image)a).PixelFormat) && b.IsEmpty) {
                filters[0] = StringDecoder2.GetString(1580205282);
                bytes = __imageToBytes(a, b, filters);
            } else {
                filters[0] = StringDecoder2.GetString(1580205282);
                byte[] compressed = __imageToBytes(a, b, filters);
                filters[0] = StringDecoder2.GetString(1580207639);
                byte[] jpeg = __imageToBytes(a, b, filters);
                if (jpeg.Length < 0.5 * compressed.Length) {
                    filters[0] = StringDecoder2.GetString(1580207639);
                    bytes = jpeg;
                } else {
                    filters[0] = StringDecoder2.GetString(1580205282);
                    bytes = compressed;
                }
            }
        } else {
            MemoryStream os = new MemoryStream();
            Ascii85Stream output = new Ascii85Stream(os);
            Stream s;
            // The name is compared ignoring case with the current culture. Any other non-null name
            // falls to the JPEG branch.
            if (filters[0].Equals(StringDecoder2.GetString(1580205282), StringComparison.CurrentCultureIgnoreCase)) {
                s = Compressor.WrapStream(output);
                LayeredDictionary ie = new LayeredDictionary();
                ie.SetColor(EncoderSettings.BackgroundColorKey, b);
                ie.SetText(EncoderSettings.FormatKey, StringDecoder2.GetString(1580640431));
                ie.SetInt(EncoderSettings.QualityKey, 1);
                BitmapGraphicsContext.SaveImage(a, ImageFormat.MemoryBmp, ie, s);
            } else {
                s = output;
                // The JPEG branch writes to the Ascii85 stream directly, without the compressor,
                // and takes its encoder settings from the context's parent.
                BitmapGraphicsContext.SaveImage(a, ImageFormat.Jpeg, Context.GetParent(), s);
            }
            // Disposes the streams from the outside in so each layer passes its remaining bytes on
            // before the next one ends. ToArray then reads the finished data from the closed
            // MemoryStream.
            s.Dispose();
            output.Dispose();
            os.Close();
            bytes = os.ToArray();
        }
        return bytes;
    }

    /// <summary>
    /// Each entry line is a fixed prefix, the key, the separator and the value.
    /// </summary>
    private void __addInlineImageEntry(String k, int v) {
        WriteLine(StringDecoder2.GetString(1580711127) + k + StringDecoder2.GetString(1580706615) + v.ToString());
    }

    private void __addInlineImageEntry(String k, Handle s) {
        WriteLine(StringDecoder2.GetString(1580711127) + k + StringDecoder2.GetString(1580706615) + (s == null
            ? null
            : s.ToString()));
    }

    /// <summary>
    /// Writes the values between an opening string and a closing line, each with the separator
    /// before it. A null element writes only the separator.
    /// </summary>
    private void __addInlineImageEntry(String k, Object[] d) {
        WriteRaw(StringDecoder2.GetString(1580711127) + k + StringDecoder2.GetString(1580209276));
        for (int i = 0; i < d.Length; i++) {
            WriteRaw(StringDecoder2.GetString(1580706615) + d[i]?.ToString());
        }
        WriteLine(StringDecoder2.GetString(1580709332));
    }

    /// <summary>
    /// Returns whatever PathEventForwarder.Flatten reports for the path; the forwarder is given
    /// this writer.
    /// </summary>
    public bool ValidatePath(GraphicsPath p2D) {
        PathEventForwarder ss = new PathEventForwarder(this);
        return ss.Flatten(p2D);
    }

    public void ShowName(Handle s) {
        WriteLine(s == null
            ? null
            : s.ToString() + StringDecoder2.GetString(1580231482));
    }

    /// <summary>
    /// Uses its own flag, separate from the text flags. Nesting is not counted, so a second begin
    /// is reported and the flag stays true until one EndClipGroup.
    /// </summary>
    public void BeginClipGroup() {
        if (__inCompressedStream) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231628));
        }
        WriteLine(StringDecoder2.GetString(1580231561));
        __inCompressedStream = true;
    }

    public void EndClipGroup() {
        if (!__inCompressedStream) {
            System.Console.Error.WriteLine(StringDecoder2.GetString(1580231552));
        }
        WriteLine(StringDecoder2.GetString(1580396475));
        __inCompressedStream = false;
    }
}
