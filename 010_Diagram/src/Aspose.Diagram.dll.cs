/*
 * Collects small internal helpers for loading and drawing diagrams. One class computes an MD4
 * digest incrementally, keeping a running state and partial block across HashCore calls until
 * HashFinal pads, finishes and resets it. A loader operation can read a text encoding from the
 * first lines of a package stream, rewinds the stream, and hands it to a package loader. A
 * resolver turns a record's id into reference text for a shape or master. The other classes are
 * independent value holders: label bounds, light-rig values with change flags, 32-bit word lists,
 * a point pair and a hyperbolic cosine.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

/// <summary>
/// Input is cut into 64-byte blocks, and Transform folds each one into the four-word state.
/// Leftover bytes wait in buffer until more data or HashFinal arrives. count holds the total length
/// in bits as a 64-bit value, low word first. block is scratch space for the sixteen decoded words
/// of the current block.
/// </summary>
internal sealed class DigestHasher {
    private uint[] state;
    private byte[] buffer;
    private uint[] count;
    private uint[] block;
    private byte[] digest;
    /// <summary>
    /// Initialize must run before the first HashCore so that state holds the starting words and the
    /// bit count is zero.
    /// </summary>
    public DigestHasher() {
        this.state = new uint[4];
        this.count = new uint[2];
        this.buffer = new byte[64];
        this.digest = new byte[16];
        this.block = new uint[16];
        Initialize();
    }
    /// <summary>
    /// A null data throws NullReferenceException when its Length is read.
    /// </summary>
    public byte[] ComputeHash(byte[] data) {
        return this.ComputeHash(data, 0, data.Length);
    }
    /// <summary>
    /// Absorbs and finalizes the range in one go. HashFinal resets the state, so successive calls
    /// give independent digests, not a running hash. The returned array is the instance's digest
    /// field, and the next call overwrites it, so copy it to keep it.
    /// </summary>
    public byte[] ComputeHash(byte[] data, int offset, int length) {
        this.HashCore(data, offset, length);
        return this.HashFinal();
    }
    /// <summary>
    /// Restores the fixed starting words, zeroes the bit count and wipes both scratch arrays so
    /// nothing from a previous message carries into the next.
    /// </summary>
    private void Initialize() {
        this.count[0] = 0;
        this.count[1] = 0;
        this.state[0] = 1732584193;
        this.state[1] = 4023233417;
        this.state[2] = 2562383102;
        this.state[3] = 271733878;
        Array.Clear(this.buffer, 0, 64);
        Array.Clear(this.block, 0, 16);
    }
    protected void HashCore(byte[] data, int offset, int length) {
        // Bytes already waiting in buffer equal the bit count divided by 8, modulo 64.
        int index = (int)this.count[0] >> 3 & 63;
        // If the low word wraps past 2^32, the sum ends up smaller than what was added, so a carry
        // goes to the high word. The high word also takes length >> 29, the bits of length << 3
        // that do not fit in 32 bits.
        this.count[0] += (uint)(length << 3);
        if (this.count[0] < length << 3) {
            this.count[1] += 1;
        }
        this.count[1] += (uint)(length >> 29);
        // Example: 10 bytes waiting and 100 added give partLength 54. Those 54 bytes fill and
        // transform the buffer, the loop does not run because 117 is not below 100, and the last
        // 46 bytes are buffered, which matches 110 mod 64.
        int partLength = 64 - index;
        int position = 0;
        if (length >= partLength) {
            Array.Copy(data, offset, this.buffer, index, partLength);
            this.Transform(this.state, this.buffer, 0);
            position = partLength;
            // Whole 64-byte blocks are transformed directly from the caller's array without being
            // copied.
            while (position + 63 < length) {
                this.Transform(this.state, data, offset + position);
                position += 64;
            }
            index = 0;
        }
        // The tail is stored after any bytes already waiting. If the input did not fill the
        // buffer, the tail is the whole input.
        Array.Copy(data, offset + position, this.buffer, index, length - position);
    }
    protected byte[] HashFinal() {
        // The length is encoded before padding is added, because padding through HashCore also
        // raises count.
        byte[] bits = new byte[8];
        this.Encode(bits, this.count);
        uint index = (uint)((this.count[0] >> 3) & 63);
        // Padding brings the buffered length to 56 mod 64 so the 8 length bytes end on a block
        // boundary. It is always 1 to 64 bytes: index 10 gives 46, index 56 gives 64 and index 60
        // gives 60. Because of this, the null branch of CreatePadding is never reached from here.
        int padLength = (index < 56) ? (int)(56 - index) : (int)(120 - index);
        this.HashCore(this.CreatePadding(padLength), 0, padLength);
        this.HashCore(bits, 0, 8);
        this.Encode(this.digest, this.state);
        Initialize();
        return this.digest;
    }
    /// <summary>
    /// The padding is one 0x80 byte followed by zero bytes.
    /// </summary>
    private byte[] CreatePadding(int length) {
        if (length <= 0) {
            return null;
        }
        byte[] padding = new byte[length];
        padding[0] = 128;
        return padding;
    }
    /// <summary>
    /// Each result bit comes from y where x has a 1, and from z where x has a 0.
    /// </summary>
    private uint Choose(uint x, uint y, uint z) {
        return (x & y) | (~x & z);
    }
    /// <summary>
    /// Each result bit is 1 when at least two of the three inputs have it set.
    /// </summary>
    private uint Majority(uint x, uint y, uint z) {
        return (x & y) | (x & z) | (y & z);
    }
    private uint Parity(uint x, uint y, uint z) {
        return x ^ y ^ z;
    }
    /// <summary>
    /// Transform only passes shifts from 3 to 19, so neither shift amount is 0 or 32.
    /// </summary>
    private uint RotateLeft(uint value, byte shift) {
        return value << shift | value >> 32 - shift;
    }
    /// <summary>
    /// The ref parameter lets Transform rotate which of a, b, c and d each step updates. Round 1
    /// adds no constant, while rounds 2 and 3 each add a fixed one.
    /// </summary>
    private void Round1Step(ref uint a, uint b, uint c, uint d, uint x, byte shift) {
        a += this.Choose(b, c, d) + x;
        a = this.RotateLeft(a, shift);
    }
    private void Round2Step(ref uint a, uint b, uint c, uint d, uint x, byte shift) {
        a += this.Majority(b, c, d) + x + 1518500249;
        a = this.RotateLeft(a, shift);
    }
    private void Round3Step(ref uint a, uint b, uint c, uint d, uint x, byte shift) {
        a += this.Parity(b, c, d) + x + 1859775393;
        a = this.RotateLeft(a, shift);
    }
    /// <summary>
    /// Writes each word as four bytes, least significant first. The length of output decides how
    /// many words are read: an 8-byte output takes two words and a 16-byte output takes four.
    /// </summary>
    private void Encode(byte[] output, uint[] input) {
        int i = 0;
        for (int v = 0; v < output.Length; v += 4) {
            output[v] = (byte)input[i];
            output[v + 1] = (byte)(input[i] >> 8);
            output[v + 2] = (byte)(input[i] >> 16);
            output[v + 3] = (byte)(input[i] >> 24);
            i++;
        }
    }
    /// <summary>
    /// Reads output.Length little-endian words from offset. With the 16-word block, this needs 64
    /// bytes starting at offset.
    /// </summary>
    private void Decode(uint[] output, byte[] input, int offset) {
        int v = 0;
        int position = offset;
        while (v < output.Length) {
            output[v] = (uint) (input[position] | (uint) input[position + 1] << 8 | (uint) input[position + 2] << 16 | (uint) input[position + 3] << 24);
            v++;
            position += 4;
        }
    }
    /// <summary>
    /// Each round visits all sixteen words. Round 1 takes them in order, round 2 by columns of a
    /// 4x4 grid (0, 4, 8, 12, 1, ...), and round 3 in bit-reversed order (0, 8, 4, 12, 2, ...).
    /// </summary>
    private void Transform(uint[] hashState, byte[] input, int offset) {
        uint a = hashState[0];
        uint b = hashState[1];
        uint c = hashState[2];
        uint d = hashState[3];
        this.Decode(this.block, input, offset);
        Round1Step(ref a, b, c, d, this.block[0], 3);
        Round1Step(ref d, a, b, c, this.block[1], 7);
        Round1Step(ref c, d, a, b, this.block[2], 11);
        Round1Step(ref b, c, d, a, this.block[3], 19);
        Round1Step(ref a, b, c, d, this.block[4], 3);
        Round1Step(ref d, a, b, c, this.block[5], 7);
        Round1Step(ref c, d, a, b, this.block[6], 11);
        Round1Step(ref b, c, d, a, this.block[7], 19);
        Round1Step(ref a, b, c, d, this.block[8], 3);
        Round1Step(ref d, a, b, c, this.block[9], 7);
        Round1Step(ref c, d, a, b, this.block[10], 11);
        Round1Step(ref b, c, d, a, this.block[11], 19);
        Round1Step(ref a, b, c, d, this.block[12], 3);
        Round1Step(ref d, a, b, c, this.block[13], 7);
        Round1Step(ref c, d, a, b, this.block[14], 11);
        Round1Step(ref b, c, d, a, this.block[15], 19);
        Round2Step(ref a, b, c, d, this.block[0], 3);
        Round2Step(ref d, a, b, c, this.block[4], 5);
        Round2Step(ref c, d, a, b, this.block[8], 9);
        Round2Step(ref b, c, d, a, this.block[12], 13);
        Round2Step(ref a, b, c, d, this.block[1], 3);
        Round2Step(ref d, a, b, c, this.block[5], 5);
        Round2Step(ref c, d, a, b, this.block[9], 9);
        Round2Step(ref b, c, d, a, this.block[13], 13);
        Round2Step(ref a, b, c, d, this.block[2], 3);
        Round2Step(ref d, a, b, c, this.block[6], 5);
        Round2Step(ref c, d, a, b, this.block[10], 9);
        Round2Step(ref b, c, d, a, this.block[14], 13);
        Round2Step(ref a, b, c, d, this.block[3], 3);
        Round2Step(ref d, a, b, c, this.block[7], 5);
        Round2Step(ref c, d, a, b, this.block[11], 9);
        Round2Step(ref b, c, d, a, this.block[15], 13);
        Round3Step(ref a, b, c, d, this.block[0], 3);
        Round3Step(ref d, a, b, c, this.block[8], 9);
        Round3Step(ref c, d, a, b, this.block[4], 11);
        Round3Step(ref b, c, d, a, this.block[12], 15);
        Round3Step(ref a, b, c, d, this.block[2], 3);
        Round3Step(ref d, a, b, c, this.block[10], 9);
        Round3Step(ref c, d, a, b, this.block[6], 11);
        Round3Step(ref b, c, d, a, this.block[14], 15);
        Round3Step(ref a, b, c, d, this.block[1], 3);
        Round3Step(ref d, a, b, c, this.block[9], 9);
        Round3Step(ref c, d, a, b, this.block[5], 11);
        Round3Step(ref b, c, d, a, this.block[13], 15);
        Round3Step(ref a, b, c, d, this.block[3], 3);
        Round3Step(ref d, a, b, c, this.block[11], 9);
        Round3Step(ref c, d, a, b, this.block[7], 11);
        Round3Step(ref b, c, d, a, this.block[15], 15);
        // The round results are added to the incoming state rather than written over it, so each
        // block's output depends on the state before it.
        hashState[0] += a;
        hashState[1] += b;
        hashState[2] += c;
        hashState[3] += d;
    }
}
/// <summary>
/// Gives the base style sheet a fixed name taken from the string table.
/// </summary>
internal sealed class NameProvider : StyleSheet2 {
    internal NameProvider(ParentContext parent) : base(parent) {
    }
    [SpecialName]
    internal override string Name() {
        return StringTable.GetString2(-231361115);
    }
}
internal sealed class PlaceholderType2 {
    public PlaceholderType2() {
    }
}
/// <summary>
/// Loads a diagram from a package file's stream and can choose the text encoding from the stream's
/// first lines beforehand.
/// </summary>
internal sealed class DiagramLoader3 : Operation {
    private Diagram diagram;
    private DiagramLoadOptions loadOptions;
    private PackageFile packageFile;
    private Stream stream;
    /// <summary>
    /// A null options yields default DiagramLoadOptions. Anything else must be a
    /// DiagramLoadOptions, or the cast throws InvalidCastException.
    /// </summary>
    public DiagramLoader3(Diagram diagram, PackageFile file, LoadOptions options) {
        this.diagram = diagram;
        this.stream = file.mdo();
        if (options == null) {
            this.loadOptions = new DiagramLoadOptions();
            return;
        }
        this.loadOptions = (DiagramLoadOptions)options;
    }
    public override void Execute() {
        string encodingName;
        // An empty detection result leaves the configured encoding unchanged. A name that
        // Encoding.GetEncoding rejects falls back to UTF-8.
        if (this.loadOptions.autoDetectEncoding) {
            encodingName = this.DetectEncoding(this.stream);
            if (!string.IsNullOrEmpty(encodingName)) {
                try {
                    this.loadOptions.SetEncoding(Encoding.GetEncoding(encodingName));
                } catch (Exception) {
                    this.loadOptions.SetEncoding(Encoding.UTF8);
                }
            }
        }
        // DetectEncoding has rewound the stream, so the package loader reads from position 0.
        string fileName = DiagramHelpers2.GetFileName(this.stream);
        DiagramLoader loader = new DiagramLoader(fileName, this.stream, this.diagram, this.loadOptions);
        loader.LoadPackage(fileName, this.stream, null);
        // Buffered streams are flushed with the encoding settled above. Relationships are cleared
        // only after the whole package has been read.
        if (loader.HasStreams()) {
            loader.FlushStreams(this.diagram, this.loadOptions.GetEncoding());
        }
        loader.relationships.Clear();
    }
    /// <summary>
    /// Scans at most eleven lowercased lines, with num counting 0 through 10, for a line holding
    /// both a marker and a declaration token. It returns the trimmed value that follows, or null if
    /// no line has both.
    /// </summary>
    private string DetectEncoding(Stream input) {
        StreamReader streamReader = new StreamReader(input);
        string encodingName = null;
        int num = 0;
        string line = null;
        while ((line = streamReader.ReadLine()) != null) {
            if (num > 10) {
                break;
            }
            line = line.ToLower();
            int encodingIndex = line.IndexOf(StringTable.GetString2(-231467798));
            // The first test adds nothing, because a line that starts with the marker also
            // contains it.
            if (line.Trim().StartsWith(StringTable.GetString2(-231467784)) || line.IndexOf(StringTable.GetString2(-231467784)) != -1) {
                if (encodingIndex > -1) {
                    // The declaration runs from the token to the line's end, minus its last
                    // character. The value starts after the first separator and is cut at a double
                    // quote, a single quote or a slash. Each matching line ends with break, so
                    // reusing num as an index does not disturb the line count.
                    string declaration = line.Substring(encodingIndex, line.Length - encodingIndex - 1);
                    encodingName = declaration.Trim().Substring(declaration.IndexOf(StringTable.GetString2(-231430862)) + 1);
                    num = encodingName.IndexOf('"');
                    if (num != -1) {
                        encodingName = encodingName.Substring(0, num);
                    }
                    num = encodingName.IndexOf('\'');
                    if (num != -1) {
                        encodingName = encodingName.Substring(0, num);
                    }
                    num = encodingName.IndexOf('/');
                    if (num == -1) {
                        break;
                    }
                    encodingName = encodingName.Substring(0, num);
                    break;
                }
            }
            num++;
        }
        // The StreamReader has consumed bytes, and Execute reads the same stream again afterwards.
        input.Position = 0L;
        if (!string.IsNullOrEmpty(encodingName)) {
            encodingName = encodingName.Trim();
        }
        return encodingName;
    }
}
/// <summary>
/// The getter returns the internal array, so changes made through it show here. The setter copies
/// only elements 0 and 1, so source needs at least two elements.
/// </summary>
internal sealed class PointPairHolder : IDataArray {
    private double[] values;
    public PointPairHolder() {
        values = new double[2];
    }
    public double[] __nbedda8f7afee553013d375c2() {
        return values;
    }
    public void __nbedda8f7afee553013d375c2(double[] source) {
        values[0] = source[0];
        values[1] = source[1];
    }
}
/// <summary>
/// Both arguments are cast to string, so any other type throws InvalidCastException. Comparison is
/// by UTF-16 code unit and ignores culture. string.CompareOrdinal orders null before any string.
/// </summary>
internal sealed class OrdinalStringComparer : IComparer {
    private OrdinalStringComparer() {
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly IComparer Instance = new OrdinalStringComparer();
    public int Compare(object x, object y) {
        return string.CompareOrdinal((string)x, (string)y);
    }
}
internal sealed class LabelShape2 : GeometryBase {
    private float left;
    private float top;
    private string text;
    public LabelShape2() {
    }
    public float Left() {
        return left;
    }
    public void Left(float value) {
        left = value;
    }
    public float Top() {
        return top;
    }
    public void Top(float value) {
        top = value;
    }
    [SpecialName]
    public override GeometryKind ShapeType() {
        return GeometryKind.Label;
    }
    public string Text() {
        return text;
    }
    public void Text(string value) {
        text = value;
    }
    /// <summary>
    /// Estimates size without measuring glyphs. The font size is the positive value from
    /// __ncea17216fbcd4c65a0563214(), or 20 otherwise. Width is 0.6 of the size per character, but
    /// at least half the size, and height is 1.2 times the size. Example: size 20 and "Hello" give
    /// width 60 and height 24, spanning from 20 above top to 4 below it. Empty text gives width 10.
    /// </summary>
    public override RectangleF __nf2c2aceab2d812cd7cda6eed() {
        float fontSize = ((__ncea17216fbcd4c65a0563214() != null && __ncea17216fbcd4c65a0563214().__n339c98a4dd1ec5c667dfac44() > 0f) ? __ncea17216fbcd4c65a0563214().__n339c98a4dd1ec5c667dfac44() : 20f);
        string content = ((text == null) ? string.Empty : text);
        float width = Math.Max(fontSize * 0.5f, content.Length * fontSize * 0.6f);
        float height = fontSize * 1.2f;
        RectangleF bounds = (new RectangleF(left, top - fontSize, width, height));
        return this.sgu(bounds);
    }
}
internal sealed class DefaultRecord4 : TextNodeBase {
    public DefaultRecord4() : base(2, StringTable.GetString2(-231448575), 16605) {
    }
}
internal sealed class BinaryRecord6 : BaseRecord {
    public BinaryRecord6(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver) {
    }
    public BinaryRecord6(int first, int second, int third, ShapeTextResolver resolver) : base(first, second, third, resolver) {
    }
    [SpecialName]
    protected override string Name() {
        return StringTable.GetString2(-231420011);
    }
}
/// <summary>
/// The four edges default to 0 and kind defaults to None. CopyFrom overwrites all five fields from
/// other.
/// </summary>
internal sealed class PositionState2 {
    internal int left;
    internal int top;
    internal int right;
    internal int bottom;
    internal LinkKind kind;
    internal PositionState2() {
        kind = LinkKind.None;
    }
    internal void CopyFrom(PositionState2 other) {
        left = other.left;
        top = other.top;
        right = other.right;
        bottom = other.bottom;
        kind = other.kind;
    }
}
/// <summary>
/// Each setter records in changeFlags which property was set: 2 for direction, 8 for rotation, 16
/// for elevation and 32 for intensity. The flag is set even when the value is unchanged, and only
/// ClearFlags removes it.
/// </summary>
internal sealed class LightRigSettings {
    private int rotation;
    private int elevation;
    private int intensity;
    private LightRigDirectionType direction;
    internal byte changeFlags;
    internal LightRigSettings() {
        direction = LightRigDirectionType.Top;
    }
    internal LightRigDirectionType Direction() {
        return direction;
    }
    internal void Direction(LightRigDirectionType value) {
        direction = value;
        MarkChanged(2);
    }
    internal int Rotation() {
        return rotation;
    }
    internal void Rotation(int value) {
        rotation = value;
        MarkChanged(8);
    }
    internal int Elevation() {
        return elevation;
    }
    internal void Elevation(int value) {
        elevation = value;
        MarkChanged(16);
    }
    internal int Intensity() {
        return intensity;
    }
    internal void Intensity(int value) {
        intensity = value;
        MarkChanged(32);
    }
    /// <summary>
    /// Flags are copied along with the values, so the copy reports the same changed properties.
    /// </summary>
    internal void CopyFrom(LightRigSettings other) {
        direction = other.direction;
        rotation = other.rotation;
        elevation = other.elevation;
        intensity = other.intensity;
        changeFlags = other.changeFlags;
    }
    /// <summary>
    /// Flags count toward equality, so settings with identical values differ if only one of them
    /// had a property set.
    /// </summary>
    internal bool IsSameAs(LightRigSettings other) {
        if (direction != other.direction) {
            return false;
        }
        if (rotation != other.rotation) {
            return false;
        }
        if (elevation != other.elevation) {
            return false;
        }
        if (intensity != other.intensity) {
            return false;
        }
        if (changeFlags != other.changeFlags) {
            return false;
        }
        return true;
    }
    internal bool HasFlag(int flag) {
        return (changeFlags & flag) != 0;
    }
    internal void MarkChanged(int flag) {
        changeFlags |= (byte)flag;
    }
    internal void ClearFlags() {
        changeFlags = 0;
    }
}
internal sealed class CoshFunction : ISampleReader {
    public CoshFunction() {
    }
    /// <summary>
    /// Returns (e^x + e^-x) / 2 for the first value and ignores count and any later values. x = 0
    /// gives 1, x = 1 gives about 1.543, and beyond about 710 the result overflows to infinity.
    /// </summary>
    public double ComputeWeightedSum(double[] values, int count) {
        return (Math.Pow(Math.E, values[0]) + Math.Pow(Math.E, 0.0 - values[0])) / 2.0;
    }
    /// <summary>
    /// Accepts exactly one argument.
    /// </summary>
    public bool HasSample(int count) {
        return count == 1;
    }
    public string GetDisplayName() {
        return StringTable.GetString2(-231415774);
    }
}
/// <summary>
/// BinaryReader and BinaryWriter handle the words little-endian. The Unicode encoding passed to
/// them affects only character data.
/// </summary>
internal class WordBuffer {
    private readonly ArrayList words = new ArrayList();
    internal WordBuffer() {
    }
    /// <summary>
    /// Reads the whole stream from the start. A trailing 1 to 3 bytes stay unread, so 10 bytes give
    /// 2 words.
    /// </summary>
    internal WordBuffer(Stream input) {
        input.Position = 0L;
        this.ReadWords(input, (int)input.Length / 4);
    }
    /// <summary>
    /// Appends to the words already held. If fewer than count words remain, BinaryReader throws
    /// EndOfStreamException.
    /// </summary>
    internal void ReadWords(Stream input, int count) {
        BinaryReader binaryReader = new BinaryReader(input, Encoding.Unicode);
        for (int i = 0; i < count; i++) {
            this.words.Add(binaryReader.ReadUInt32());
        }
    }
    /// <summary>
    /// The returned stream is left at its end, after 4 bytes per word, so seek to 0 before reading
    /// it.
    /// </summary>
    internal MemoryStream ToStream() {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
        for (uint index = 0u; index < this.words.Count; index += 1) {
            binaryWriter.Write(this[index]);
        }
        return memoryStream;
    }
    internal void AddWord(uint word) {
        this.words.Add(word);
    }
    /// <summary>
    /// The getter unboxes with a uint cast, so the list must hold uint values, as AddWord and
    /// ReadWords store them. An index at or past Count throws ArgumentOutOfRangeException.
    /// </summary>
    internal uint this[uint index] {
        get {
            return (uint)this.words[(int)index];
        }
        set {
            this.words[(int)index] = value;
        }
    }
    internal int Count() {
        return this.words.Count;
    }
}
internal sealed class ShapeNameResolver : RecordBase {
    private byte[] data;
    private int offset;
    private RecordFactory2 factory;
    private RecordBase innerRecord;
    private Master master;
    private Shape shape;
    private bool isShapeReference;
    /// <summary>
    /// A shape found by id is used only when both wac() and wae() exist. Otherwise the id is tried
    /// as a master of wac(), and then as a shape of wae(). The nested record is read from offset +
    /// 4.
    /// </summary>
    public ShapeNameResolver(byte[] data, int offset, int id, RecordFactory2 factory) : base(12) {
        this.data = data;
        this.offset = offset;
        this.factory = factory;
        if (factory.CreateRecord().wac() != null && factory.CreateRecord().wae() != null) {
            this.shape = factory.CreateRecord().wae().aest().afqe((long)id);
        }
        if (this.shape == null && factory.CreateRecord().wac() != null) {
            this.master = factory.CreateRecord().wac().Masters.GetMaster(id);
        }
        if (this.master == null && factory.CreateRecord().wae() != null) {
            this.shape = factory.CreateRecord().wae().aest().afqe((long)id);
        }
        this.innerRecord = factory.ReadRecordForShape(data, offset + 5 - 1, null);
    }
    /// <summary>
    /// args are ignored. A found master takes precedence. Either target yields empty text when its
    /// ID equals waf().ID, and also when neither a shape nor a master was found.
    /// </summary>
    public override string FormatText(params string[] args) {
        string text = string.Empty;
        if (this.master != null && (this.factory.CreateRecord().waf() == null || this.master.ID != this.factory.CreateRecord().waf().ID)) {
            text = this.master.NameU + StringTable.GetString2(-231414051);
        } else if (this.shape != null && (this.shape.NameU != null || this.shape.Name != null) && (this.factory.CreateRecord().waf() == null || this.shape.ID != this.factory.CreateRecord().waf().ID)) {
            // When both names are filled in, NameU is used unless Name contains it and is longer.
            // If only one name is filled in, that name is used.
            if ((this.shape.Name != null && this.shape.Name.Length > 0) || (this.shape.NameU != null && this.shape.NameU.Length > 0)) {
                this.isShapeReference = true;
                if (this.shape.NameU != null && this.shape.NameU.Length > 0) {
                    if (this.shape.Name != null && this.shape.Name.Length > 0) {
                        if (this.shape.Name.IndexOf(this.shape.NameU) != -1 && this.shape.Name.Length > this.shape.NameU.Length) {
                            // A name containing the marker string is wrapped between two delimiter
                            // strings. Any other name just gets the suffix string.
                            if (this.shape.Name.IndexOf(StringTable.GetString2(-231419428)) != -1) {
                                text = StringTable.GetString2(-231416130) + this.shape.Name + StringTable.GetString2(-231365287);
                            } else {
                                text = this.shape.Name + StringTable.GetString2(-231414051);
                            }
                        } else if (this.shape.NameU.IndexOf(StringTable.GetString2(-231419428)) != -1) {
                            text = StringTable.GetString2(-231416130) + this.shape.NameU + StringTable.GetString2(-231365287);
                        } else {
                            text = this.shape.NameU + StringTable.GetString2(-231414051);
                        }
                    } else if (this.shape.NameU.IndexOf(StringTable.GetString2(-231419428)) != -1) {
                        text = StringTable.GetString2(-231416130) + this.shape.NameU + StringTable.GetString2(-231365287);
                    } else {
                        text = this.shape.NameU + StringTable.GetString2(-231414051);
                    }
                } else if (this.shape.Name != null && this.shape.Name.Length > 0) {
                    if (this.shape.Name.IndexOf(StringTable.GetString2(-231419428)) != -1) {
                        text = StringTable.GetString2(-231416130) + this.shape.Name + StringTable.GetString2(-231365287);
                    } else {
                        text = this.shape.Name + StringTable.GetString2(-231414051);
                    }
                } else {
                    text = StringTable.GetString2(-231414072) + this.shape.ID + StringTable.GetString2(-231414051);
                }
            } else if (this.shape.Master != null) {
                // Example with shape ID 7: if NameU has no separator, the text is NameU, the
                // separator, 7 and the suffix. If NameU has a separator, the text keeps NameU
                // through the separator's first character and then appends 7 and the suffix.
                int num = this.shape.Master.NameU.IndexOf(StringTable.GetString2(-231416409));
                if (num != -1) {
                    text = this.shape.Master.NameU.Substring(0, num + 1) + this.shape.ID + StringTable.GetString2(-231414051);
                } else {
                    text = string.Concat(new object[] {
                        this.shape.Master.NameU,
                        StringTable.GetString2(-231416409),
                        this.shape.ID,
                        StringTable.GetString2(-231414051)
                    });
                }
            }
        }
        return text;
    }
}
