/// <summary>
/// Holds three separate pieces: a blur that approximates a Gaussian by running a box average three
/// times over a padded copy of the source, a PDF string object with cached decodings and a
/// serializer, and a handler that fills an encryption dictionary with password hashes and wrapped
/// keys. For the blur, Render sizes the box from the sigmas, fills BlurState's buffer through
/// WritePixel, then runs BlurPass.BlurRow over the rows three times, swapping buffers between
/// passes and writing the last pass to the destination. PdfString keeps a raw value plus decoded
/// caches that SetValue and the encoding setters clear; PdfStringWriter turns the raw value into
/// hex or literal bytes and parses tokens back into it, and PdfStringSource writes its decoding
/// into the owning string's caches. The encryption handler computes the user hash first, because
/// both the owner hash and the owner key are derived from it.
/// </summary>
internal sealed class GaussianBlurEffect : cep {
    private float sigmaX;
    private float sigmaY;
    /// <summary>
    /// Name handed to info.arxk in Render to fetch the image being blurred.
    /// </summary>
    private string input;
    public GaussianBlurEffect(string path, string name, float sigma1, float sigma2, bool parallel) : base(name, parallel) {
        input = path;
        sigmaX = sigma1;
        sigmaY = sigma2;
    }
    /// <summary>
    /// Normal density at u for the given mean and sigma, where 6.283185307179586 is 2π; for example
    /// u == mean with sigma 1 gives 1/sqrt(2π), about 0.3989. A zero sigma returns 1 instead of
    /// dividing by zero.
    /// </summary>
    public static float GaussianWeight(int u, float sigma, int mean) {
        double result;
        if (sigma == 0f) {
            result = 1d;
        } else {
            result = System.Math.Exp(-System.Math.Pow((double)System.Math.Abs(u - mean), 2d) / (2d * System.Math.Pow((double)sigma, 2d))) / System.Math.Sqrt(6.283185307179586 * System.Math.Pow((double)sigma, 2d));
        }
        return (float)result;
    }
    protected override void Render(bvg info, bff pixelRect, imo destination, System.Threading.CancellationToken ct) {
        GaussianBlurEffect.BlurState state = new GaussianBlurEffect.BlurState();
        state.destination = destination;
        GaussianBlurEffect.BlurPass pass;
        imo tmpDst;
        float deviationX = sigmaX;
        float deviationY = sigmaY;
        zyw runner;
        int rowEnd;
        fti[] swap;
        int nextPass;
        // When arxd() is 2, the sigmas are multiplied by the width and height of the rectangle
        // from arxc(), so they act as fractions of that rectangle rather than absolute lengths.
        if (info.arxd() == 2) {
            System.Drawing.RectangleF rectangleF = info.arxc().__n9e7e99a4faab46db576639e5();
            deviationX *= rectangleF.Width;
            deviationY *= rectangleF.Height;
        }
        // Box size for approximating a Gaussian with three box passes: floor(sigma·3·sqrt(2π)/4 +
        // 0.5), halved to a radius and then scaled by the first and fourth entries of
        // arxf().Elements and by arxg()/arxh(). For example, sigma 2 with both scales 1 gives
        // floor(3.76 + 0.5) = 4, so the radius is 2 and the kernel is 4 wide.
        state.radiusX = (int)System.Math.Round(System.Math.Floor(deviationX * 3f * System.Math.Sqrt(6.283185307179586) / 4d + 0.5) * 0.5 * info.arxf().Elements[0] * info.arxg());
        state.radiusY = (int)System.Math.Round(System.Math.Floor(deviationY * 3f * System.Math.Sqrt(6.283185307179586) / 4d + 0.5) * 0.5 * info.arxf().Elements[3] * info.arxh());
        tmpDst = info.arxk(aymt(), pixelRect, input, ct);
        tmpDst.clna(new kme());
        state.mapIndex = tmpDst.clmz().__n68e72cf3858d132d9f0afeb0();
        state.isSingleChannel = aymr();
        // The kernel is 2·radius wide rather than 2·radius+1. The minimum of 1 keeps a zero radius
        // from producing an empty window and a zero kernelArea divisor.
        state.kernelWidth = System.Math.Max(1, state.radiusX * 2);
        state.kernelHeight = System.Math.Max(1, state.radiusY * 2);
        // channelMap, mapIndex and sourceBounds are only read by WritePixel to fetch source values
        // from tmpDst.
        state.channelMap = tmpDst.clmv();
        state.sourceBounds = new System.Drawing.Rectangle(tmpDst.clmp(), tmpDst.clmq(), tmpDst.clmt(), tmpDst.clmu());
        // The output rectangle grown by the radius on every side, so that every output pixel's
        // window lies inside the buffers without bounds checks.
        state.paddedBounds = new bff(pixelRect.aoue() - state.radiusX, pixelRect.aoui() - state.radiusY, pixelRect.aouk() + 2 * state.radiusX, pixelRect.aoum() + 2 * state.radiusY);
        // Two buffers of the padded size: each pass reads one and writes the other.
        state.buffer = new fti[state.paddedBounds.aouk() * state.paddedBounds.aoum()];
        state.scratchBuffer = new fti[state.paddedBounds.aouk() * state.paddedBounds.aoum()];
        runner = new zyw();
        // Fills buffer with converted source values for every point of the padded rectangle.
        runner.gqcq(state.paddedBounds.aoux(), state.WritePixel, ct);
        // BlurRow writes only the inner region of scratchBuffer, so the margin must already hold
        // source values; otherwise, after the swap, the next pass would average zeros at the
        // edges.
        System.Array.Copy((System.Array)state.buffer, (System.Array)state.scratchBuffer, state.buffer.Length);
        // rowEnd and endX are inner-region limits in padded coordinates: the inner region starts
        // at radiusY and radiusX and is as tall and wide as pixelRect.
        rowEnd = pixelRect.aoum() + state.radiusY;
        state.endX = pixelRect.aouk() + state.radiusX;
        // Divisor that turns the window sum into an average, e.g. 4·4 = 16 for a radius of 2.
        state.kernelArea = state.kernelWidth * state.kernelHeight;
        pass = new GaussianBlurEffect.BlurPass();
        pass.context = state;
        pass.passIndex = 0;
        // Three passes. Passes 0 and 1 write into scratchBuffer, and pass 2 writes straight to the
        // destination.
        while (pass.passIndex < 3) {
            runner.gqcq(pass.context.radiusY, rowEnd, pass.BlurRow, ct);
            // After each of the first two passes the freshly written scratchBuffer becomes the
            // input buffer. No swap follows the last pass because its output went to the
            // destination.
            if (pass.passIndex < 2) {
                swap = pass.context.buffer;
                pass.context.buffer = pass.context.scratchBuffer;
                pass.context.scratchBuffer = swap;
            }
            nextPass = pass.passIndex;
            pass.passIndex = nextPass + 1;
        }
    }
    /// <summary>
    /// Working data shared by WritePixel and every BlurRow call of a render. Both buffers are
    /// indexed relative to the padded rectangle's origin, row by row, using the padded width.
    /// </summary>
    private sealed class BlurState {
        public System.Drawing.Rectangle sourceBounds;
        public int[] channelMap;
        public int mapIndex;
        public fti[] buffer;
        /// <summary>
        /// The output rectangle widened by radiusX and radiusY; its width is the row stride of both
        /// buffers.
        /// </summary>
        public bff paddedBounds;
        public bool isSingleChannel;
        public int kernelWidth;
        public int radiusY;
        public int radiusX;
        public int kernelHeight;
        public int kernelArea;
        public fti[] scratchBuffer;
        public imo destination;
        /// <summary>
        /// Exclusive end column of the inner region, in padded coordinates.
        /// </summary>
        public int endX;
        /// <summary>
        /// Called per point of the padded rectangle with absolute coordinates. It reads the source
        /// value through iag.cjzg, shifts the point by paddedBounds.aoug()/aouh() into buffer
        /// coordinates, and converts it with agc.aiwu when single-channel, otherwise agc.aiwt.
        /// </summary>
        internal void WritePixel(int x, int y) {
            int value = iag.cjzg(x, y, sourceBounds, channelMap, mapIndex);
            buffer[x - paddedBounds.aoug() + (y - paddedBounds.aouh()) * paddedBounds.aouk()] = isSingleChannel ? agc.aiwu(value) : agc.aiwt(value);
        }
    }
    /// <summary>
    /// One box-average pass. passIndex selects the target and is advanced by Render's loop between
    /// runs over the rows.
    /// </summary>
    private sealed class BlurPass {
        public int passIndex;
        public GaussianBlurEffect.BlurState context;
        /// <summary>
        /// Averages a kernelWidth × kernelHeight window for each inner pixel of row y. The window
        /// spans rows y−radiusY to y+radiusY−1 and, for column x, columns x−radiusX to x+radiusX−1.
        /// Each call allocates its own column sums, so calls for different rows share no working
        /// state.
        /// </summary>
        internal void BlurRow(int y) {
            fti[] columnSums = new fti[context.kernelWidth];
            int x;
            int row;
            int top;
            int offset;
            int col;
            int k;
            int last;
            fti sum;
            bool initialized = false;
            // Top row of the window in the padded buffer. It is never negative because y starts at
            // radiusY.
            top = y - context.radiusY;
            for (x = context.radiusX; x < context.endX; x++) {
                offset = x - context.radiusX;
                // For the first pixel of the row, every column of the window is summed vertically.
                // Later pixels reuse these sums instead of rereading the whole window.
                if (!initialized) {
                    for (row = 0; row < context.kernelHeight; row++) {
                        for (col = 0; col < context.kernelWidth; col++) {
                            fti pixel = context.buffer[offset + col + (top + row) * context.paddedBounds.aouk()];
                            columnSums[col] = ((row != 0) ? (columnSums[col] + pixel) : pixel);
                        }
                    }
                    initialized = true;
                } else {
                    // Sliding one column right: the oldest column sum drops out by shifting the
                    // array left, and only the new rightmost column is summed from kernelHeight
                    // pixels.
                    System.Array.Copy((System.Array)columnSums, 1, (System.Array)columnSums, 0, columnSums.Length - 1);
                    last = context.kernelWidth - 1;
                    sum = context.buffer[offset + last + top * context.paddedBounds.aouk()];
                    for (k = 1; k < context.kernelHeight; k++) {
                        fti pixel = context.buffer[offset + last + (top + k) * context.paddedBounds.aouk()];
                        sum += pixel;
                    }
                    columnSums[last] = sum;
                }
                // Adds the column sums into the window total and divides by kernelArea. With
                // radius 1, the window at x = 1, y = 1 is the four pixels (0,0), (1,0), (0,1),
                // (1,1), summed and divided by 4.
                sum = columnSums[0];
                for (col = 1; col < context.kernelWidth; col++) {
                    sum += columnSums[col];
                }
                sum /= (float)context.kernelArea;
                // Intermediate passes store into scratchBuffer at padded coordinates. The last
                // pass adds the padded origin back to get absolute coordinates and converts with
                // agc.aiww or agc.aiwv to match the input conversion.
                if (passIndex < 2) {
                    context.scratchBuffer[x + y * context.paddedBounds.aouk()] = sum;
                } else {
                    context.destination.clnh(x + context.paddedBounds.aoug(), y + context.paddedBounds.aouh(), context.isSingleChannel ? agc.aiww(sum) : agc.aiwv(sum));
                }
            }
        }
    }
}
internal class PdfString : ObjectBase, ICosObject, IBookmarkItem, IPdfObject {
    private bool isHexString;
    private tkk textEncoding;
    private string stringValue;
    private string decodedText;
    private string decodedHexText;
    private string streamText;
    private PdfString.PdfStringSource source;
    internal string OriginalValue;
    /// <summary>
    /// The document must not be null. For any flag but Raw the text encoding is resolved first, and
    /// the value is stored already encoded, so Value() holds the encoded form.
    /// </summary>
    internal PdfString(INodeInfo document, string value, bool asHexString, ITextFlags encoding) : base(document) {
        if (document == null) {
            throw new System.ArgumentNullException(StringDecoder.cnxq(-1297342939));
        }
        isHexString = asHexString;
        if (encoding != ITextFlags.Raw) {
            textEncoding = aade.grdb(encoding);
        }
        SetValue(Encode(value, encoding, textEncoding));
    }
    private static readonly System.Text.Encoding BigEndianEncoding = System.Text.Encoding.BigEndianUnicode;
    private static readonly System.Text.Encoding LittleEndianEncoding = System.Text.Encoding.Unicode;
    /// <summary>
    /// Raw returns the text untouched. The Unicode flags produce UTF-16 bytes, with a byte-order
    /// mark first (254, 255 for big-endian; 255, 254 for little-endian) unless NoMarker is used,
    /// and pass them to ByteMatcher.bmii. For example, "A" big-endian becomes the bytes 254, 255,
    /// 0, 65. Any other flag uses the given tkk encoding, resolving one from the flags when it is
    /// null.
    /// </summary>
    private static string Encode(string value, ITextFlags flags, tkk encoding) {
        switch (flags) {
        default:
            if (flags == ITextFlags.Raw) {
                return value;
            }
            break;
        case ITextFlags.UnicodeBigEndian:
            byte[] bytes = BigEndianEncoding.GetBytes(value);
            byte[] array = new byte[bytes.Length + 2];
            array[0] = 254;
            array[1] = 255;
            System.Array.Copy((System.Array)bytes, 0, (System.Array)array, 2, bytes.Length);
            return ByteMatcher.bmii(array);
        case ITextFlags.UnicodeBigEndianNoMarker:
            return ByteMatcher.bmii(BigEndianEncoding.GetBytes(value));
        case ITextFlags.UnicodeLittleEndian:
            byte[] bytes2 = LittleEndianEncoding.GetBytes(value);
            byte[] array2 = new byte[bytes2.Length + 2];
            array2[0] = byte.MaxValue;
            array2[1] = 254;
            System.Array.Copy((System.Array)bytes2, 0, (System.Array)array2, 2, bytes2.Length);
            return ByteMatcher.bmii(array2);
        }
        if (encoding == null) {
            encoding = aade.grdb(flags);
        }
        return encoding.__nf1dacc61ebcd46b96afa76b5(value);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsHex() {
        return isHexString;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void IsHex(bool value) {
        isHexString = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string Value() {
        return stringValue;
    }
    /// <summary>
    /// Loaded from the object's stream on first use unless Deserialize has already filled
    /// streamText.
    /// </summary>
    internal string GetStreamText() {
        if (streamText == null) {
            LoadStreamText();
        }
        return streamText;
    }
    /// <summary>
    /// A value that starts with chars 254, 255 or 255, 254 is decoded as UTF-16 after the two
    /// marker chars are dropped, unless the encoding is an ITextBuffer2. Each char is cast to a
    /// byte, keeping only its low 8 bits. Otherwise the tkk encoding decodes the value, and without
    /// one the raw value is returned.
    /// </summary>
    public string GetDecodedValue(bool hex) {
        if (Value() == null) {
            return null;
        }
        if (Value().Length >= 2 && Value()[0] == 254 && Value()[1] == 255) {
            if (TextEncoding() == null || !(TextEncoding() is ITextBuffer2)) {
                byte[] array = new byte[Value().Length - 2];
                for (int i = 0; i < Value().Length - 2; i++) {
                    array[i] = (byte)Value()[i + 2];
                }
                return BigEndianEncoding.GetString(array);
            }
        }
        if (Value().Length >= 2 && Value()[0] == byte.MaxValue && Value()[1] == 254) {
            if (TextEncoding() == null || !(TextEncoding() is ITextBuffer2)) {
                byte[] array2 = new byte[Value().Length - 2];
                for (int j = 0; j < Value().Length - 2; j++) {
                    array2[j] = (byte)Value()[j + 2];
                }
                return LittleEndianEncoding.GetString(array2);
            }
        }
        if (TextEncoding() != null) {
            // For a qve encoding, the result is not returned by the call: afterwards the method
            // reads the cached decodedText or decodedHexText field, whichever matches the hex
            // flag.
            if (TextEncoding() is qve) {
                (TextEncoding() as qve).__naf50a7d353050cdbeeef3108(this, hex);
                if (!hex) {
                    return decodedText;
                }
                return decodedHexText;
            }
            return TextEncoding().__n53982f49a04151dcce4bbd84(Value(), IsHex(), hex);
        }
        return Value();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string __n83389ebafc2ea05caccb2fe7() {
        if (ByteMatcher.bmiu(decodedText)) {
            decodedText = GetDecodedValue(false);
        }
        return decodedText;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string DecodedHexValue() {
        if (ByteMatcher.bmiu(decodedHexText)) {
            decodedHexText = GetDecodedValue(true);
        }
        return decodedHexText;
    }
    /// <summary>
    /// Indexes the hex decoding, so the index counts decoded chars, not raw bytes.
    /// </summary>
    public char CharAt(int index) {
        return DecodedHexValue()[index];
    }
    /// <summary>
    /// Reports false instead of throwing when CharAt raises kfv.
    /// </summary>
    public bool IsSpaceAt(int index) {
        try {
            return CharAt(index) == ' ';
        } catch (kfv) {
            return false;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public tkk TextEncoding() {
        return textEncoding;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void __n9646e8d92ff62cdeb4533214(tkk encoding) {
        if ((object)textEncoding == (object)encoding) {
            return;
        }
        textEncoding = encoding;
        decodedText = null;
        decodedHexText = null;
        source = null;
    }
    public void ClearEncoding() {
        textEncoding = null;
        decodedText = null;
        decodedHexText = null;
        source = null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int ByteLength() {
        if (textEncoding == null || !(textEncoding is qve)) {
            return Value().Length;
        }
        if (source == null) {
            try {
                decodedText = GetDecodedValue(false);
            } catch (kfv) {
                return Value().Length;
            }
        }
        return source.GetBitmask().Length;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IBitmaskProvider Source() {
        return source;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string RawValue() {
        return stringValue;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Value(string value) {
        if (value == null) {
            throw new System.ArgumentNullException();
        }
        IsHex(false);
        SetValue(value);
        anuo(true);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override PdfTokenType GetStyle() {
        return PdfTokenType.String;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpanded() {
        return true;
    }
    public override IBookmarkItem __n67f2fc4b19f4833b32badae0() {
        return this;
    }
    protected override IPdfObject CreateIndirectObject() {
        IBookmarkItem result = PdfObjectFactory.eirs((INodeInfo)this);
        return result;
    }
    /// <summary>
    /// Yields the stored raw value, not the decoded text.
    /// </summary>
    public static implicit operator string(PdfString basePdfString) {
        return basePdfString.stringValue;
    }
    bool ICosObject.__na00e035b048b4beee2dacef4(ITextReader reader) {
        return ((ICosObject)this).__na00e035b048b4beee2dacef4(reader.ReadChunk(2));
    }
    /// <summary>
    /// Recognises the start of a string token: '(' begins a literal string, and '&lt;' begins a hex
    /// string only when the next byte is not another '&lt;', because "&lt;&lt;" opens a dictionary.
    /// Two bytes must be available, which the reader overload supplies with ReadChunk(2).
    /// </summary>
    bool ICosObject.__na00e035b048b4beee2dacef4(byte[] bytesAtOffset) {
        char c = (char)bytesAtOffset[0];
        if (c == '<') {
            if (bytesAtOffset[1] != 60) {
                return true;
            }
        }
        if (c == '(') {
            return true;
        }
        return false;
    }
    bool ICosObject.__n2fcd3592ab256b3ddea9585a(ContentWriter writer) {
        return true;
    }
    PdfTokenType ICosObject.Kind() {
        return PdfTokenType.String;
    }
    public override ISerializer2 GetMetadata() {
        return new PdfString.PdfStringWriter();
    }
    /// <summary>
    /// Every cache is derived from the raw value, so all of them are dropped whenever it changes.
    /// </summary>
    private void SetValue(string text) {
        stringValue = text;
        streamText = null;
        decodedText = null;
        decodedHexText = null;
        source = null;
    }
    /// <summary>
    /// Reads the whole stream as ASCII, so bytes above 127 come out as '?'.
    /// </summary>
    private void LoadStreamText() {
        System.IO.Stream stream = __nf92eacd939f7ccab2c97078a();
        byte[] array = new byte[stream.Length];
        stream.Read(array, 0, (int)stream.Length);
        streamText = System.Text.Encoding.ASCII.GetString(array);
    }
    public override string ToString() {
        return stringValue;
    }
    protected class PdfStringWriter : ISerializer2 {
        /// <summary>
        /// Builds the escaped body of a literal string. A null text succeeds with a null result. If
        /// any char is above 0xFF, the whole text is replaced by its UTF-16 big-endian bytes taken
        /// as chars, and the StringDecoder prefix is written first. Unless asciiOnly is set,
        /// control chars and chars above 0x7F become a backslash plus ByteMatcher.bmio, and chars
        /// for which ByteMatcher.bmhq is true get a backslash in front.
        /// </summary>
        private static bool TryEscapeLiteral(string text, bool asciiOnly, out string res) {
            res = null;
            if (text == null) {
                return true;
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            char[] array = text.ToCharArray();
            char[] array2 = array;
            foreach (char c in array2) {
                if (c > '\u00ff') {
                    byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(text);
                    array = System.Array.ConvertAll(bytes, b => (char)b);
                    builder.Append(StringDecoder.cnxq(-1297342899));
                    break;
                }
            }
            array2 = array;
            foreach (char c2 in array2) {
                if (c2 > '\u01ff') {
                    return false;
                }
            }
            char lastChar = '\0';
            string lastEscape = null;
            char[] array3 = array;
            foreach (char c3 in array3) {
                if (!asciiOnly) {
                    if (c3 < ' ' || c3 > '\u007f') {
                        // A run of the same char reuses the escape computed for the previous one
                        // instead of calling ByteMatcher.bmio again.
                        string escape = ((lastEscape != null && lastChar == c3) ? lastEscape : ByteMatcher.bmio(c3));
                        lastEscape = escape;
                        lastChar = c3;
                        builder.Append('\\').Append(escape);
                        continue;
                    }
                }
                if (ByteMatcher.bmhq(c3)) {
                    builder.Append('\\');
                }
                builder.Append(c3);
            }
            res = builder.ToString();
            return true;
        }
        /// <summary>
        /// Appends ByteMatcher.bmid(c, 2) for each char, so each char of the value contributes one
        /// two-digit group.
        /// </summary>
        private static string ToHex(string hexString) {
            if (hexString == null) {
                return null;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < hexString.Length; i++) {
                stringBuilder.Append(ByteMatcher.bmid(hexString[i], 2));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Puts a backslash (92) before each '(' (40) and ')' (41), so "a(b" becomes "a\(b". Other
        /// bytes pass through unchanged.
        /// </summary>
        private static byte[] EscapeParentheses(byte[] buffer) {
            System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
            foreach (byte b in buffer) {
                if (b == 40 || b == 41) {
                    list.Add(92);
                }
                list.Add(b);
            }
            return list.ToArray();
        }
        /// <summary>
        /// The hex form returns the complete token, angle brackets included. The literal form
        /// returns only the body, and WriteTo adds the parentheses. hasMarker tells WriteTo to emit
        /// the StringDecoder marker before the body.
        /// </summary>
        private static byte[] EncodeBytes(PdfString str, bool asHex, bool encrypt, out bool hasMarker) {
            hasMarker = false;
            string text = str.Value();
            if (asHex) {
                System.Text.StringBuilder hexBuilder = new System.Text.StringBuilder();
                hexBuilder.Append('<');
                // For encrypted output, the encrypted bytes are rendered by BitConverter.ToString
                // and the StringDecoder string is removed from the result. Otherwise the plain
                // value goes through ToHex.
                if (encrypt && str.EncryptionInfo().__ndaa26700acb019156b686fce()) {
                    text = System.BitConverter.ToString(str.EncryptionInfo().__nb331a5a753abde673be709a2(ByteMatcher.bmih(text), str)).Replace(StringDecoder.cnxq(-1297767789), string.Empty);
                } else {
                    text = ToHex(text);
                }
                hexBuilder.Append(text);
                hexBuilder.Append('>');
                return ByteMatcher.bmih(hexBuilder.ToString());
            }
            string text2 = text;
            if (encrypt && str.EncryptionInfo().__ndaa26700acb019156b686fce()) {
                text2 = str.EncryptionInfo().__nb331a5a753abde673be709a2(text, str);
            }
            // When the text starts with the marker string, its first two chars are dropped here
            // and only the parentheses are escaped. hasMarker makes WriteTo write the marker back
            // in front.
            if (text2.StartsWith(StringDecoder.cnxq(-1297342884))) {
                text2 = text2.Substring(2);
                byte[] escaped = EscapeParentheses(ByteMatcher.bmih(text2));
                hasMarker = true;
                return escaped;
            }
            string res;
            if (TryEscapeLiteral(text2, false, out res)) {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(res)) {
                    stringBuilder.Append(res);
                }
                return ByteMatcher.bmih(stringBuilder.ToString());
            }
            // Text that TryEscapeLiteral rejects is written as UTF-16 big-endian bytes, again
            // preceded by the marker.
            hasMarker = true;
            return PdfString.BigEndianEncoding.GetBytes(text2);
        }
        /// <summary>
        /// Parses a token wrapped in &lt;&gt; or (). Any other token only sets literal to empty and
        /// leaves value and isHex unchanged. On success value receives the decoded chars and
        /// literal the token's text, upper-cased for hex.
        /// </summary>
        private static void ParseToken(System.Text.StringBuilder token, ref string value, out string literal, ref bool isHex) {
            if (token[0] == '<' && token[token.Length - 1] == '>') {
                isHex = true;
            } else if (token[0] == '(' && token[token.Length - 1] == ')') {
                isHex = false;
            } else {
                literal = string.Empty;
                return;
            }
            int i;
            System.Text.StringBuilder stringBuilderBin;
            System.Text.StringBuilder stringBuilderHex;
            int j;
            int length = token.Length;
            stringBuilderBin = new System.Text.StringBuilder();
            stringBuilderHex = new System.Text.StringBuilder(length);
            int count;
            char[] pair;
            string digits;
            if (isHex) {
                pair = new char[2];
                count = 0;
                stringBuilderHex.Append(token[0]);
                for (j = 1; j < length - 1; j++) {
                    // Chars for which ByteMatcher.bmja is true are skipped. Every two remaining
                    // digits become one char via ByteMatcher.bmhp, and a failing pair aborts with
                    // an empty literal and value untouched.
                    if (!ByteMatcher.bmja(token[j])) {
                        pair[count] = token[j];
                        count++;
                        stringBuilderHex.Append(token[j]);
                        if (count == 2) {
                            try {
                                stringBuilderBin.Append(ByteMatcher.bmhp(pair[0], pair[1]));
                            } catch (System.Exception) {
                                literal = string.Empty;
                                return;
                            }
                            count = 0;
                            continue;
                        }
                        // An odd digit in the last position before '>' is paired with '0', so
                        // "<ABC>" decodes as AB followed by C0.
                        if (count == 1 && j == length - 2) {
                            stringBuilderBin.Append(ByteMatcher.bmhp(pair[0], '0'));
                            count = 0;
                        }
                    }
                }
                stringBuilderHex.Append(token[length - 1]);
            }
            if (!isHex) {
                isHex = false;
                stringBuilderBin.Clear();
                stringBuilderHex.Clear();
                for (i = 1; i < length - 1; i++) {
                    stringBuilderHex.Append(token[i]);
                    if (token[i] == '\\') {
                        // A backslash followed by one to three digits has those digits turned into
                        // one char code by ByteMatcher.bmin; if that throws, the escape adds
                        // nothing. Any other escaped char is mapped through ByteMatcher.bmim.
                        if (length - i - 2 > 0 && char.IsDigit(token[i + 1])) {
                            if (char.IsDigit(token[i + 2])) {
                                if (char.IsDigit(token[i + 3])) {
                                    digits = new string(new char[3] { token[i + 1], token[i + 2], token[i + 3] });
                                    i += 3;
                                } else {
                                    digits = new string(new char[2] { token[i + 1], token[i + 2] });
                                    i += 2;
                                }
                            } else {
                                digits = new string(new char[1] { token[i + 1] });
                                i++;
                            }
                            try {
                                stringBuilderBin.Append((char)ByteMatcher.bmin(digits));
                            } catch (System.Exception) {
                            }
                        } else {
                            char c = ByteMatcher.bmim(token[i += 1]);
                            stringBuilderBin.Append(c);
                        }
                    } else {
                        stringBuilderBin.Append(token[i]);
                    }
                }
            }
            if (isHex) {
                literal = stringBuilderHex.ToString().ToUpperInvariant();
            } else {
                literal = stringBuilderHex.ToString();
            }
            value = stringBuilderBin.ToString();
        }
        public long Serialize(ContentWriter info, IPdfObject obj) {
            return WriteTo(info, obj, true);
        }
        /// <summary>
        /// Returns the writer position taken before writing when bodyOnly is set, and 0 otherwise.
        /// A null raw value writes a fixed StringDecoder token instead of a string. A hex value is
        /// written as EncodeBytes returns it, and a literal is wrapped in parentheses.
        /// </summary>
        public virtual long WriteTo(ContentWriter info, IPdfObject obj, bool bodyOnly) {
            long position = 0L;
            try {
                PdfString str = (PdfString)obj;
                if (bodyOnly) {
                    position = info.GetPosition();
                }
                bool hasMarker = false;
                if (str.RawValue() != null) {
                    // Encryption is used whenever ObjectResolver.gvpx reports it for the writer's
                    // reader.
                    byte[] array2 = EncodeBytes(str, str.IsHex(), ObjectResolver.gvpx(info.GetReader()), out hasMarker);
                    if (str.IsHex()) {
                        info.__n102ec957cba1eabacb4417b0(array2);
                    } else {
                        info.__n102ec957cba1eabacb4417b0('(');
                        if (hasMarker) {
                            info.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297342884));
                        }
                        info.__n102ec957cba1eabacb4417b0(array2);
                        info.__n102ec957cba1eabacb4417b0(')');
                    }
                } else {
                    info.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297968336));
                }
            } catch (System.InvalidCastException ex) {
                throw new InvalidObjectException(ex.Message);
            }
            return position;
        }
        /// <summary>
        /// Parses the reader's current token straight into the string's fields. OriginalValue keeps
        /// the parsed value before decryption. If decryption throws CryptographicException, the
        /// still-encrypted value is kept. The text encoding is cleared because the parsed value is
        /// raw.
        /// </summary>
        public void Deserialize(ITextReader info, ref IPdfObject val) {
            try {
                bool encrypted = ObjectResolver.gvpx(info.GetReader());
                PdfString result = (PdfString)val;
                System.Text.StringBuilder builder = ((PdfTokenReader)info).GetBuilder();
                ParseToken(builder, ref result.stringValue, out result.streamText, ref result.isHexString);
                result.OriginalValue = result.stringValue;
                if (encrypted) {
                    try {
                        result.stringValue = result.EncryptionInfo().__n109c0b00561660d14d4cabcc(result.stringValue, result);
                    } catch (System.Security.Cryptography.CryptographicException) {
                    }
                }
                result.textEncoding = null;
            } catch (System.InvalidCastException ex) {
                throw new InvalidObjectException(ex.Message);
            }
        }
    }
    /// <summary>
    /// Per-char index data produced while decoding a string. ByteLength counts its indices when the
    /// string's encoding is a qve.
    /// </summary>
    public sealed class PdfStringSource : IBitmaskProvider {
        private PdfString owner;
        private readonly uint[] characterIndices;
        public PdfStringSource(PdfString stringObj, uint[] characterIndices) {
            owner = stringObj;
            this.characterIndices = characterIndices;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public uint[] GetBitmask() {
            return characterIndices;
        }
        /// <summary>
        /// Stores the decoded text in the owner's matching cache and makes this the owner's source,
        /// which ByteLength then reads.
        /// </summary>
        public void SetDecoded(string text, bool hex) {
            if (hex) {
                owner.decodedHexText = text;
            } else {
                owner.decodedText = text;
            }
            owner.source = this;
        }
    }
}
internal sealed class StandardEncryptionHandler : wns {
    [System.Runtime.CompilerServices.SpecialName]
    protected override int __n2a39c89a547ccaa8b2fc9b70() {
        return 6;
    }
    /// <summary>
    /// Fills the dictionary with three entries built from fresh 8-byte random key salts: the
    /// wrapped key from the user password, the wrapped key from the owner password, and the
    /// permission bytes from fwss. The user hash goes into epji first, because the owner hash and
    /// the owner key both take it as extra input.
    /// </summary>
    protected override void __na2a7e4e503acaf352b457681(string userPassword, string ownerPassword, IDictionaryNode dictionary) {
        // Passwords are cut to 127 characters, and the hash methods cut the encoded bytes to 127
        // again. The encoded user password is cut here too, because EncryptUserKey does not.
        if (userPassword.Length > 127) {
            userPassword = userPassword.Substring(0, 127);
        }
        byte[] userBytes = ByteMatcher.bmih(userPassword, true);
        if (userBytes.Length > 127) {
            System.Array.Resize<byte>(ref userBytes, 127);
        }
        System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
        byte[] userKeySalt = new byte[8];
        random.GetBytes(userKeySalt);
        epji = ComputeUserHash(userBytes, userKeySalt);
        epjh = EncryptUserKey(userBytes, userKeySalt);
        dictionary.AddByName(StringDecoder.cnxq(-1297117105), (IPdfObject)PdfObjectFactory.eirs(ByteMatcher.bmii(epjh), epjb.bxyo()));
        if (ownerPassword.Length > 127) {
            ownerPassword = ownerPassword.Substring(0, 127);
        }
        byte[] ownerKeySalt = new byte[8];
        random.GetBytes(ownerKeySalt);
        epjg = ComputeOwnerHash(ByteMatcher.bmih(ownerPassword, true), ownerKeySalt);
        epjf = EncryptOwnerKey(ByteMatcher.bmih(ownerPassword, true), ownerKeySalt, epji);
        dictionary.AddByName(StringDecoder.cnxq(-1297640603), (IPdfObject)PdfObjectFactory.eirs(ByteMatcher.bmii(epjf), epjb.bxyo()));
        byte[] permissions = fwss();
        dictionary.AddByName(StringDecoder.cnxq(-1297316710), (IPdfObject)PdfObjectFactory.eirs(ByteMatcher.bmii(permissions), epjb.bxyo()));
    }
    /// <summary>
    /// Derives an intermediate key from the password and key salt with empty extra data, then uses
    /// it in ynw.giix over epje.
    /// </summary>
    private byte[] EncryptUserKey(byte[] password, byte[] keySalt) {
        byte[] userData = System.Array.Empty<byte>();
        byte[] intermediateKey = tky.fekq(password, keySalt, userData, epjc);
        return ynw.giix(epje, (byte[])null, intermediateKey, false);
    }
    /// <summary>
    /// Builds a 48-byte value: the first 32 bytes of tky.fekq over the password and a fresh 8-byte
    /// validation salt, then the validation salt at offset 32 and the key salt at offset 40.
    /// </summary>
    private byte[] ComputeUserHash(byte[] password, byte[] keySalt) {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127) {
            System.Array.Resize<byte>(ref password, 127);
        }
        byte[] userData = System.Array.Empty<byte>();
        System.Array.Copy((System.Array)tky.fekq(password, validationSalt, userData, epjc), (System.Array)result, 32);
        System.Array.Copy((System.Array)validationSalt, 0, (System.Array)result, 32, 8);
        System.Array.Copy((System.Array)keySalt, 0, (System.Array)result, 40, 8);
        return result;
    }
    /// <summary>
    /// Same 48-byte layout as the user hash, but the derivation also takes the user hash epji, so
    /// it changes whenever the user password or its salts change.
    /// </summary>
    private byte[] ComputeOwnerHash(byte[] password, byte[] keySalt) {
        byte[] result = new byte[48];
        byte[] validationSalt = new byte[8];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(validationSalt);
        if (password.Length > 127) {
            System.Array.Resize<byte>(ref password, 127);
        }
        System.Array.Copy((System.Array)tky.fekq(password, validationSalt, epji, epjc), (System.Array)result, 32);
        System.Array.Copy((System.Array)validationSalt, 0, (System.Array)result, 32, 8);
        System.Array.Copy((System.Array)keySalt, 0, (System.Array)result, 40, 8);
        return result;
    }
    /// <summary>
    /// Like the user key, except that the derivation takes the user hash as extra data.
    /// </summary>
    private byte[] EncryptOwnerKey(byte[] password, byte[] keySalt, byte[] userHash) {
        byte[] intermediateKey = tky.fekq(password, keySalt, userHash, epjc);
        return ynw.giix(epje, (byte[])null, intermediateKey, false);
    }
}
