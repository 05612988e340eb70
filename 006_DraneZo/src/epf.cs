/*
 * Gathers several independent types. The color helpers turn float, byte, gray, CMYK and HSV inputs
 * into System.Drawing colors and back, and composite alpha over white for byte and double output.
 * A report element caches its extent on Initialize. A tree-builder insertion mode makes sure an
 * html root exists before any other content is inserted. SecureRecord reads and writes a header, a
 * 16-byte nonce and a payload in one fixed order. An exporter renders boxes to numbered PNG files
 * and passes each one to a frame sink, and a collection view wraps a shared value list and answers
 * a count lookup with a read-only value.
 */
using System;

/// <summary>
/// Stateless helpers. Every Color built here uses the three-argument FromArgb, so alpha is always
/// 255.
/// </summary>
internal sealed class ColorConvert
{
    /// <summary>
    /// Tests name against looked-up strings in order, and the first match wins. The keys that
    /// return 4 are the ones ConvertToRgb handles with four components. One key that returns 1 is
    /// ConvertToRgb's single-component key, and unmatched names fall back to 3. For those cases the
    /// result reads as a component count. A null name throws on the first ToUpper or Equals call.
    /// </summary>
    public static int ClassifyToken(string name)
    {
        // Upper-casing first lets this key match whatever casing name arrives in, unlike the exact
        // Equals checks below.
        if (name.ToUpper().Equals(StringTable5.Lookup(-845028658)))
        {
            return 1;
        }
        if (name.Equals(StringTable5.Lookup(-844685079)))
        {
            return 1;
        }
        if (name.ToUpper().Equals(StringTable5.Lookup(-845087231)))
        {
            return 4;
        }
        if (name.Equals(StringTable5.Lookup(-844685094)))
        {
            return 4;
        }
        if (name.Equals(StringTable5.Lookup(-845028710)) || name.Equals(StringTable5.Lookup(-844228616)))
        {
            return 3;
        }
        if (name.Equals(StringTable5.Lookup(-844228714)))
        {
            return 4;
        }
        if (name.Equals(StringTable5.Lookup(-845028726)))
        {
            return 1;
        }
        return 3;
    }

    /// <summary>
    /// Expects each channel in 0..1. Scaling truncates rather than rounds, so 0.5f gives 127.5 and
    /// then 127.
    /// </summary>
    public static System.Drawing.Color FromRgbFloats(float red, float green, float blue)
    {
        byte r = (byte)(255f * red);
        byte g = (byte)(255f * green);
        return System.Drawing.Color.FromArgb((int)r, (int)g, (int)(byte)(255f * blue));
    }

    /// <summary>
    /// Double overload of the same truncating scale. For example, 1.0 gives 255 and 0.999 gives
    /// 254.
    /// </summary>
    public static System.Drawing.Color FromRgbFloats(double red, double green, double blue)
    {
        byte r = (byte)(255d * red);
        byte g = (byte)(255d * green);
        return System.Drawing.Color.FromArgb((int)r, (int)g, (int)(byte)(255d * blue));
    }

    /// <summary>
    /// One level fills all three channels. For example, 0.25 gives 63.75, which truncates to 63, so
    /// the color is (63,63,63).
    /// </summary>
    public static System.Drawing.Color FromGray(float gray)
    {
        byte level = (byte)(255f * gray);
        return System.Drawing.Color.FromArgb((int)level, (int)level, (int)level);
    }

    /// <summary>
    /// Each channel is 255·(1−ink)·(1−black), truncated. With cyan 0.2 and black 0.5, red becomes
    /// 255·0.8·0.5 = 102.
    /// </summary>
    public static System.Drawing.Color FromCmyk(float cyan, float magenta, float yellow, float black)
    {
        byte red = (byte)(255f * (1f - cyan) * (1f - black));
        byte green = (byte)(255f * (1f - magenta) * (1f - black));
        byte blue = (byte)(255f * (1f - yellow) * (1f - black));
        return System.Drawing.Color.FromArgb((int)red, (int)green, (int)blue);
    }

    /// <summary>
    /// Integer form of the same formula: the product is divided by 255 and truncated. Cyan 51 and
    /// black 128 give (204·127)/255 = 25908/255, which is 101. The largest product, 255·255,
    /// divides back to 255, so it fits a byte.
    /// </summary>
    public static System.Drawing.Color FromCmyk(byte cyan, byte magenta, byte yellow, byte black)
    {
        byte red = (byte)((255 - cyan) * (255 - black) / 255);
        byte green = (byte)((255 - magenta) * (255 - black) / 255);
        byte blue = (byte)((255 - yellow) * (255 - black) / 255);
        return System.Drawing.Color.FromArgb((int)red, (int)green, (int)blue);
    }

    /// <summary>
    /// Returns {hue, saturation, value}, each in 0..1 for channel inputs of 0..255. Hue is a
    /// fraction of a full turn, not degrees.
    /// </summary>
    public static float[] RgbToHsv(int red, int green, int blue)
    {
        float[] result = new float[3];
        int max = red > green ? red : green;
        if (blue > max)
        {
            max = blue;
        }
        int min = red < green ? red : green;
        if (blue < min)
        {
            min = blue;
        }
        float hue;
        float saturation;
        float redc;
        float greenc;
        float bluec;
        float value = max / 255f;
        // A max of zero means black. Saturation is then forced to 0 so the division by max is
        // skipped.
        if (max != 0)
        {
            saturation = (float)(max - min) / (float)max;
        }
        else
        {
            saturation = 0f;
        }
        // Zero saturation means max equals min, a gray. Hue is fixed at 0 here, which also avoids
        // dividing by a zero chroma below.
        if (saturation == 0f)
        {
            hue = 0f;
        }
        else
        {
            // Each channel's distance below max, scaled by the chroma max−min. The max channel
            // therefore gets 0 and the min channel gets 1.
            redc = (float)(max - red) / (float)(max - min);
            greenc = (float)(max - green) / (float)(max - min);
            bluec = (float)(max - blue) / (float)(max - min);
            // The largest channel picks the base sector: 0 for red, 2 for green, 4 for blue. For
            // pure green (0,255,0), redc and bluec are 1, so hue = 2+1−1 = 2, which becomes 1/3
            // after the division by 6.
            if (red == max)
            {
                hue = bluec - greenc;
            }
            else if (green == max)
            {
                hue = 2f + redc - bluec;
            }
            else
            {
                hue = 4f + greenc - redc;
            }
            hue /= 6f;
            // Only the red branch can go negative, and adding one wraps it. For (255,0,128), hue =
            // 0.498−1 = −0.502, which is −0.084 after /6 and 0.916 after wrapping.
            if (hue < 0f)
            {
                hue++;
            }
        }
        result[0] = hue;
        result[1] = saturation;
        result[2] = value;
        return result;
    }

    /// <summary>
    /// Takes hue on the same 0..1 turn scale that RgbToHsv produces. Channels are rounded with
    /// +0.5, whereas FromRgbFloats truncates.
    /// </summary>
    public static System.Drawing.Color HsvToColor(float hue, float saturation, float brightness)
    {
        int red = 0;
        int green = 0;
        int blue = 0;
        // With no saturation, every channel equals brightness; for example, 0.5 rounds to
        // (128,128,128).
        if (saturation == 0f)
        {
            int level = (int)(brightness * 255f + 0.5f);
            blue = level;
            green = level;
            red = level;
        }
        else
        {
            // Only the fractional part of hue is kept, so hue wraps. For example, 1.25 becomes
            // 0.25, times 6 gives 1.5, which is sector 1.
            float sector = (hue - (float)System.Math.Floor((double)hue)) * 6f;
            float p;
            float q;
            float t;
            // fraction is the position inside the sector. p is the lowest channel, q falls across
            // the sector and t rises across it.
            float fraction = sector - (float)System.Math.Floor((double)sector);
            p = brightness * (1f - saturation);
            q = brightness * (1f - saturation * fraction);
            t = brightness * (1f - saturation * (1f - fraction));
            System.Console.Error.Write(string.Empty);
            // The sector's integer part decides which channel takes brightness, p, q or t. Hue 1/3
            // with s=1 and v=1 gives sector 2 and fraction 0, so p=0 and t=0, and the result is
            // (0,255,0).
            switch ((int)sector)
            {
                case 0:
                    red = (int)(brightness * 255f + 0.5f);
                    green = (int)(t * 255f + 0.5f);
                    blue = (int)(p * 255f + 0.5f);
                    break;
                case 1:
                    red = (int)(q * 255f + 0.5f);
                    green = (int)(brightness * 255f + 0.5f);
                    blue = (int)(p * 255f + 0.5f);
                    break;
                case 2:
                    red = (int)(p * 255f + 0.5f);
                    green = (int)(brightness * 255f + 0.5f);
                    blue = (int)(t * 255f + 0.5f);
                    break;
                case 3:
                    red = (int)(p * 255f + 0.5f);
                    green = (int)(q * 255f + 0.5f);
                    blue = (int)(brightness * 255f + 0.5f);
                    break;
                case 4:
                    red = (int)(t * 255f + 0.5f);
                    green = (int)(p * 255f + 0.5f);
                    blue = (int)(brightness * 255f + 0.5f);
                    break;
                case 5:
                    red = (int)(brightness * 255f + 0.5f);
                    green = (int)(p * 255f + 0.5f);
                    blue = (int)(q * 255f + 0.5f);
                    break;
            }
        }
        return System.Drawing.Color.FromArgb(red, green, blue);
    }

    /// <summary>
    /// Returns RGB as floats in 0..1, or null when colorSpace matches none of the three key pairs.
    /// The first two branches clamp their inputs; the four-component branch uses its inputs as
    /// given.
    /// </summary>
    public static float[] ConvertToRgb(float[] components, string colorSpace)
    {
        // Only components[0] is read, and the clamped gray is copied to all three channels.
        if (colorSpace.Equals(StringTable5.Lookup(-844772079)) || colorSpace.Equals(StringTable5.Lookup(-844685079)))
        {
            float gray = System.Math.Max(0f, System.Math.Min(1f, components[0]));
            return new float[] {gray, gray, gray};
        }
        if (colorSpace.Equals(StringTable5.Lookup(-845087109)) || colorSpace.Equals(StringTable5.Lookup(-844685064)))
        {
            float red = System.Math.Max(0f, System.Math.Min(1f, components[0]));
            float green = System.Math.Max(0f, System.Math.Min(1f, components[1]));
            float blue = System.Math.Max(0f, System.Math.Min(1f, components[2]));
            return new float[] {red, green, blue};
        }
        // Needs at least four components, and fewer throw IndexOutOfRangeException. For example,
        // (0,1,1,0) yields (1,0,0).
        if (colorSpace.Equals(StringTable5.Lookup(-845087231)) || colorSpace.Equals(StringTable5.Lookup(-844685094)))
        {
            float red = (1f - components[0]) * (1f - components[3]);
            float green = (1f - components[1]) * (1f - components[3]);
            float blue = (1f - components[2]) * (1f - components[3]);
            return new float[] {red, green, blue};
        }
        return null;
    }

    /// <summary>
    /// Divides each channel by 255 and drops alpha, so 255 maps to 1 and 128 maps to about 0.502.
    /// </summary>
    public static float[] ToNormalizedRgb(System.Drawing.Color color)
    {
        return new float[]
        {
            color.R / 255f,
            color.G / 255f,
            color.B / 255f
        };
    }

    /// <summary>
    /// Converts in the reverse direction, but tests only the second key of each pair that
    /// ConvertToRgb accepts. Unmatched spaces return null.
    /// </summary>
    public static float[] ConvertFromRgb(string colorSpace, float[] rgb)
    {
        if (colorSpace.Equals(StringTable5.Lookup(-844685079)))
        {
            // Weighted luminance, where pure red (1,0,0) gives 0.3 and white gives 1.0.
            return new float[]
            {
                (float)(0.3 * rgb[0] + 0.59 * rgb[1] + 0.11 * rgb[2])
            };
        }
        if (colorSpace.Equals(StringTable5.Lookup(-844685064)))
        {
            // Returns the caller's own array rather than a copy, so later writes to the result
            // change the input.
            return rgb;
        }
        if (colorSpace.Equals(StringTable5.Lookup(-844685094)))
        {
            // Ink is one minus each channel, and black is the smallest ink. For rgb (0.2,0.2,0.2),
            // the result is c=m=y=k=0.8, each clamped to 0..1.
            float cyan = 1f - rgb[0];
            float magenta = 1f - rgb[1];
            float yellow = 1f - rgb[2];
            float black = System.Math.Min(cyan, System.Math.Min(magenta, yellow));
            return new float[]
            {
                System.Math.Min(1f, System.Math.Max(0f, cyan)),
                System.Math.Min(1f, System.Math.Max(0f, magenta)),
                System.Math.Min(1f, System.Math.Max(0f, yellow)),
                System.Math.Min(1f, System.Math.Max(0f, black))
            };
        }
        return null;
    }

    /// <summary>
    /// Packs three bytes per color in R, G, B order. An empty array gives an empty buffer.
    /// </summary>
    public static byte[] ToRgbBytes(System.Drawing.Color[] colors)
    {
        byte[] buffer = new byte[colors.Length * 3];
        {
            int index = 0;
            while (index < colors.Length)
            {
                // Each color owns the slot starting at index·3, so the second color fills bytes 3
                // to 5.
                WritePixelRgb(colors[index], buffer, index * 3);
                index++;
            }
        }
        return buffer;
    }

    public static void WritePixelRgb(System.Drawing.Color color, byte[] buffer, int offset)
    {
        // Composites the channel over white: channel·A/255 + (255−A). With R=200 and A=128, that
        // is 100.4+127, which truncates to 227. A=255 leaves the channel unchanged, and A=0 gives
        // 255.
        buffer[offset] = (byte)(color.R * (color.A / 255f) + (255 - color.A));
        buffer[offset + 1] = (byte)(color.G * (color.A / 255f) + (255 - color.A));
        buffer[offset + 2] = (byte)(color.B * (color.A / 255f) + (255 - color.A));
    }

    /// <summary>
    /// Applies the same over-white compositing as WritePixelRgb, then scales the result to 0..1
    /// doubles.
    /// </summary>
    public static double[] ToRgbDoubles(System.Drawing.Color color)
    {
        return new double[]
        {
            (color.R * (color.A / 255d) + (255 - color.A)) / 255d,
            (color.G * (color.A / 255d) + (255 - color.A)) / 255d,
            (color.B * (color.A / 255f) + (255 - color.A)) / 255d
        };
    }
}

/// <summary>
/// Caches the extent box read from scope in Initialize. GetExtent returns null until Initialize has
/// run.
/// </summary>
internal abstract class ExtentElement : ReportElement
{
    private CellBox extent;

    public override void Initialize(ChainedScope scope)
    {
        // The base class initializes first, and only then is the extent property read from the
        // chained scope.
        base.Initialize(scope);
        extent = scope.Lookup(PropertyId.PR_EXTENT).GetCellBox();
    }

    public CellBox GetExtent()
    {
        return extent;
    }
}

/// <summary>
/// Handles the start of a document. A doctype is reported and dropped, comments go onto the
/// document node, and whitespace is skipped. An html start tag becomes the root element. Everything
/// else first gets an implicit html root and is then handled again in BeforeHead mode.
/// </summary>
internal sealed class BodyInsertionMode : InsertionMode
{
    public override bool ProcessToken(Token token, TreeBuilder2 builder)
    {
        if (token.GetKind() == TokenKind7.Doctype)
        {
            // Reports the error and swallows the token, since control falls through to return
            // true.
            builder.ReportError(this);
        }
        else if (token.GetKind() == TokenKind7.Comment)
        {
            // Comments at this stage attach to the document itself, because there is no element to
            // hold them yet.
            builder.InsertComment((Token.TreeToken)token, (Node3)builder.GetDocument());
        }
        else if (token.GetKind() == TokenKind7.Character && ((Token.CharacterToken)token).IsWhitespace())
        {
            return true;
        }
        else if (token.GetKind() == TokenKind7.StartTag && AttributeNames.AttributeNameTable.Html.Equals(((Token.TagToken)token).GetNormalizedName(builder.Settings)))
        {
            // Built from the real token, so the root keeps the token's attributes. Pushing it
            // makes it the current node for the modes that follow.
            Element6 element = builder.CreateElement((Token.StartTagToken)token);
            builder.GetDocument().AppendChild(element);
            builder.GetOpenElements().Push(element);
            builder.SetInsertionMode(InsertionMode.BeforeHead);
            return true;
        }
        else if (token.GetKind() == TokenKind7.EndTag)
        {
            AttributeKey3 name = ((Token.TagToken)token).GetNormalizedName(builder.Settings);
            // Only these four end tags create an implicit root and are reprocessed. Any other end
            // tag is reported and ignored.
            if (AttributeNames.AttributeNameTable.Head.Equals(name) || (AttributeNames.AttributeNameTable.Body.Equals(name) || AttributeNames.AttributeNameTable.Html.Equals(name) || AttributeNames.AttributeNameTable.Br.Equals(name)))
            {
                return InsertFallbackElement(token, builder);
            }
            builder.ReportError(this);
            return true;
        }
        else
        {
            return InsertFallbackElement(token, builder);
        }
        return true;
    }

    /// <summary>
    /// Synthesizes an attribute-less html start tag and repeats the explicit-root steps. It then
    /// reprocesses the original token in BeforeHead mode and returns that result.
    /// </summary>
    public override bool InsertFallbackElement(Token token, TreeBuilder2 builder)
    {
        Element6 element = builder.CreateElement(Token.CreateStartTag(builder.GetTagContext(), AttributeNames.AttributeNameTable.Html));
        builder.GetDocument().AppendChild(element);
        builder.GetOpenElements().Push(element);
        builder.SetInsertionMode(InsertionMode.BeforeHead);
        return builder.ReprocessToken(token);
    }
}

internal sealed class HashState
{
    public uint FirstOffset;
    public uint SecondOffset;
    public uint ThirdOffset;
    public uint FirstCount;
    public uint SecondCount;
    public uint ThirdCount;
    public uint FirstLimit;
    public uint SecondLimit;
    public uint ThirdLimit;
    public uint FirstSize;
    public uint SecondSize;
    public ChunkTable[] Segments;

    /// <summary>
    /// The chained assignments set every counter, offset, limit and size to zero. Segments is never
    /// assigned, so it stays null until a caller sets it.
    /// </summary>
    public HashState()
    {
        uint value = 0u;
        this.SecondOffset = 0u;
        this.FirstOffset = value;
        FirstCount = value = 0u;
        this.ThirdOffset = value;
        ThirdCount = value = 0u;
        this.SecondCount = value;
        SecondLimit = value = 0u;
        this.FirstLimit = value;
        ThirdLimit = 0u;
        FirstSize = 0u;
        SecondSize = 0u;
    }
}

/// <summary>
/// Wraps a header, a nonce and a payload. ReadFields and WriteFields must keep the same order so
/// the stream round-trips.
/// </summary>
internal sealed class SecureRecord : RecordBase
{
    /// <summary>
    /// Stays null until SetNonce or ReadFields runs. Passing a null array to BinaryWriter.Write
    /// throws ArgumentNullException.
    /// </summary>
    private byte[] nonce;
    private RecordHeader header = new RecordHeader();
    private RecordPayload payload = new RecordPayload();

    public SecureRecord()
    {
    }

    internal RecordHeader GetHeader()
    {
        return header;
    }

    internal void SetHeader(RecordHeader value)
    {
        header = value;
    }

    internal byte[] GetNonce()
    {
        return nonce;
    }

    internal void SetNonce(byte[] value)
    {
        nonce = value;
    }

    internal RecordPayload GetPayload()
    {
        return payload;
    }

    internal void SetPayload(RecordPayload value)
    {
        payload = value;
    }

    protected override void ReadFields(System.IO.BinaryReader reader)
    {
        header.Read(reader);
        // The nonce has no length prefix, so exactly 16 bytes are read. ReadBytes returns fewer
        // bytes if the stream ends early.
        nonce = reader.ReadBytes(16);
        payload.Read(reader);
    }

    protected override void WriteFields(System.IO.BinaryWriter writer)
    {
        header.Write(writer);
        // Written raw, without a length. A nonce of any length other than 16 would shift where
        // payload.Read starts on the way back.
        writer.Write(nonce);
        payload.Write(writer);
    }
}

/// <summary>
/// A named, labelled tree node with parent links. WriteChildren emits only the descendants, never
/// the node it is called on, and id is never written.
/// </summary>
internal sealed class TreeNode5
{
    private System.Collections.Generic.List<TreeNode5> children;
    private int id;
    private string name;
    private string label;
    private TreeNode5 parent;

    public TreeNode5(int id, string name, string label)
    {
        this.id = id;
        this.name = name;
        this.label = label;
        children = new System.Collections.Generic.List<TreeNode5>();
    }

    /// <summary>
    /// Sets the parent link first, then adds the child. The child is not removed from any earlier
    /// parent, and adding it twice lists it twice.
    /// </summary>
    public void AddChild(TreeNode5 child)
    {
        child.SetParent(this);
        children.Add(child);
    }

    public void WriteChildren(IContentWriter writer)
    {
        for (int index = 0; index < children.Count; index++)
        {
            TreeNode5 child = children[index];
            child.WriteTo(writer);
        }
    }

    /// <summary>
    /// Writes both attributes before recursing, so they come before any child elements. The tree is
    /// emitted depth-first, with each subtree closed before its next sibling.
    /// </summary>
    private void WriteTo(IContentWriter writer)
    {
        writer.WriteStartElement(StringTable5.Lookup(-844723157));
        writer.WriteAttribute(StringTable5.Lookup(-844728507), name);
        writer.WriteAttribute(StringTable5.Lookup(-845007369), label);
        WriteChildren(writer);
        writer.WriteEndElement();
    }

    public int GetId()
    {
        return id;
    }

    public string GetName()
    {
        return name;
    }

    public string GetLabel()
    {
        return label;
    }

    public TreeNode5 GetParent()
    {
        return parent;
    }

    public void SetParent(TreeNode5 value)
    {
        parent = value;
    }
}

internal sealed class UnknownKind : ChannelSettings
{
    /// <summary>
    /// Describe and ToString use the same looked-up text, and ToString passes it through Serialize.
    /// </summary>
    public override string Describe()
    {
        return StringTable5.Lookup(-844202219);
    }

    public override bool IsExtended()
    {
        return false;
    }

    public override string ToString()
    {
        return Serialize(StringTable5.Lookup(-844202219));
    }
}

/// <summary>
/// Renders boxes to numbered PNG files. Reset drains the store and hands each rendered box to the
/// cache sink as a frame.
/// </summary>
internal sealed class ImageExporter2 : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>
{
    private IndexedPageQueue<ResizableBox> store;
    private IFrameSink<ResizableBox> cache;
    private string fileName;

    internal ImageExporter2(string fileName)
    {
        this.fileName = fileName;
    }

    public IndexedPageQueue<ResizableBox> GetStore()
    {
        return store;
    }

    public void SetStore(IndexedPageQueue<ResizableBox> value)
    {
        store = value;
    }

    public IFrameSink<ResizableBox> GetCache()
    {
        return cache;
    }

    public void SetCache(IFrameSink<ResizableBox> value)
    {
        cache = value;
    }

    /// <summary>
    /// Always reports int.MaxValue, and SetCount ignores its argument, so the count cannot be
    /// changed.
    /// </summary>
    public int GetCount()
    {
        return int.MaxValue;
    }

    public void SetCount(int value)
    {
    }

    /// <summary>
    /// Needs store and cache set first, or it throws ArgumentException. It pulls entries until a
    /// key of −1 or a null value, writes a PNG for each, and then adds it to the sink as a frame.
    /// </summary>
    public void Reset()
    {
        int index;
        if (store == null)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844221309));
        }
        if (cache == null)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844221277));
        }
        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            System.Collections.Generic.KeyValuePair<int, ResizableBox> entry;
            while ((entry = store.Next()).Key != -1 && entry.Value != null)
            {
                ResizableBox box = entry.Value;
                // fileName needs a '.', or Substring throws, which is caught below. For "out.pdf"
                // with key 3, the path is "out" + separator + "3" + suffix.
                string baseName = fileName.Substring(0, fileName.LastIndexOf('.'));
                string separator = StringTable5.Lookup(-844173877);
                index = entry.Key;
                string path = string.Concat(baseName, separator, index.ToString(), StringTable5.Lookup(-844750529));
                ExportImage(box, path);
                IFrameSink<ResizableBox> sink = cache;
                IntPair key = new IntPair(entry.Key);
                ResizableBox value = entry.Value;
                string prefix = StringTable5.Lookup(-844173870);
                index = entry.Key;
                sink.AddFrame(key, value, string.Concat(prefix, index.ToString()), this);
            }
            return;
        }
        catch (System.Exception error)
        {
            // Any failure ends the loop and goes to the sink instead of the caller, so Reset
            // itself never throws once the null checks have passed.
            cache.ReportError(error);
            return;
        }
        finally
        {
            // Runs after both success and error, so the sink is always told the sequence has
            // ended.
            cache.Complete();
            TraceLog.Write(StringTable5.Lookup(-844174241), this);
        }
    }

    /// <summary>
    /// Numbers files from 1 by list position, not by store key. A name without a '.' throws
    /// straight to the caller.
    /// </summary>
    internal static void ExportAll(System.Collections.Generic.IList<ResizableBox> boxes, string fileName)
    {
        int index = 0;
        while (index < boxes.Count)
        {
            ResizableBox box = boxes[index];
            string baseName = fileName.Substring(0, fileName.LastIndexOf('.'));
            string separator = StringTable5.Lookup(-844173877);
            int number = index + 1;
            string path = baseName + separator + number.ToString() + StringTable5.Lookup(-844750529);
            ExportImage(box, path);
            index++;
        }
    }

    /// <summary>
    /// Sizes the canvas to the box's rounded dimensions and draws with bicubic interpolation.
    /// Saving happens inside all three usings, before the renderer, scope and canvas are disposed
    /// in reverse order.
    /// </summary>
    private static void ExportImage(ResizableBox box, string path)
    {
        using (RasterCanvas canvas = new RasterCanvas(box.GetRoundedWidth(), box.GetRoundedHeight()))
        {
            using (GraphicsScope scope = new GraphicsScope(canvas))
            {
                using (PageRenderer5 renderer = new PageRenderer5(null))
                {
                    scope.EnableTextRendering();
                    scope.GetGraphics().InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    renderer.Render(box, scope.GetGraphics(), canvas.GetBitmap());
                    canvas.Save(path, ImageKind.Png);
                }
            }
        }
    }
}

internal sealed class CollectionView : ArgumentNode
{
    /// <summary>
    /// Holds the caller's list by reference, so additions and removals here are visible to every
    /// other holder of that list.
    /// </summary>
    internal readonly ValueList<Value2> collection;

    public CollectionView(ExecutionContext context, ValueList<Value2> items) : base(context)
    {
        collection = items;
        NodeType = Context.GetRuntime().GetTypeRegistry().GetCollectionType().GetNodeType();
    }

    internal int GetCount()
    {
        return collection.GetCount();
    }

    internal Value2 this[int index]
    {
        // Returns null for an index at or past the count. A negative index is not checked here.
        get
        {
            if (index < collection.Items.Count)
            {
                return collection.Items[index];
            }
            return null;
        }
    }

    public override FlaggedValue GetNodeFor(Value2 name)
    {
        // The count name is answered with a read-only count value before the base lookup runs.
        // Every other name goes to the base.
        PooledString countName = Default2.CountName;
        if (((Value2)countName).Equals(name))
        {
            return new FlaggedValue((Value2)collection.GetCount(), Mode5.ReadOnlyValue);
        }
        return base.GetNodeFor(name);
    }

    protected override bool TryGetNode(Value2 name, out FlaggedValue node)
    {
        PooledString countName = Default2.CountName;
        if (((Value2)countName).Equals(name))
        {
            node = new FlaggedValue((Value2)collection.GetCount(), Mode5.ReadOnlyValue);
            return true;
        }
        return base.TryGetNode(name, out node);
    }

    internal void AddItem(Value2 item)
    {
        collection.Add(item);
    }

    internal void RemoveItem(Value2 item)
    {
        collection.Remove(item);
    }

    internal void ClearItems()
    {
        collection.Clear();
    }

    internal bool ContainsItem(Value2 item)
    {
        return collection.Contains(item);
    }

    /// <summary>
    /// Returns whether Remove succeeded, whereas RemoveItem discards that result.
    /// </summary>
    internal bool TryRemoveItem(Value2 item)
    {
        return collection.Remove(item);
    }

    /// <summary>
    /// Rents a three-slot array and puts this view in slot 2. For each item it fills slots 0 and 1
    /// with that item and merges into target, returning the array to the pool once the loop ends.
    /// </summary>
    internal void NotifyItems(IPathMerger merger, Value2 target)
    {
        Value2[] arguments = Context.ArgumentPool.Rent(3);
        arguments[2] = this;
        int index = 0;
        while (index < collection.Items.Count)
        {
            Value2 item = collection.Items[index];
            arguments[0] = item;
            arguments[1] = item;
            merger.Merge(target, arguments);
            index++;
        }
        Context.ArgumentPool.Return(arguments);
    }

    /// <summary>
    /// Asks the runtime's model builder for an item cursor over this view. CreateSecondView does
    /// the same but requests a list cursor.
    /// </summary>
    internal ArgumentNode CreateFirstView()
    {
        ModelBuilder builder = Context.GetRuntime().GetTypeRegistry().GetModelBuilder();
        Cursor cursor = builder.CreateItemCursor(this);
        return cursor;
    }

    internal ArgumentNode CreateSecondView()
    {
        ModelBuilder builder = Context.GetRuntime().GetTypeRegistry().GetModelBuilder();
        Cursor cursor = builder.CreateListCursor(this);
        return cursor;
    }
}
