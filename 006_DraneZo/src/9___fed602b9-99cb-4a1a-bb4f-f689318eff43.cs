/*
 * Holds five unrelated helpers for a document pipeline. ArgumentNodeBuilder splits a
 * space-separated value into one to four parts and registers four child entries on its target
 * element, sharing the parts among them by part count. JsonSerializer2 writes objects as JSON-like
 * text by reflecting over public properties, and recurses through SerializeValue for nested
 * values. BitGrid stores a packed one-bit-per-pixel image, readable through cursors and combinable
 * with another grid under a bitwise mode. EntryCatalog2 supplies a fixed binding table to its base
 * class, and StreamWrapper2 is a stream filter that copies its input through unchanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

/// <summary>
/// Keeps the raw value string in eqwd and the owning element in target; all of its work happens
/// when the node-building override runs.
/// </summary>
internal sealed class ArgumentNodeBuilder : ModelBase
{
    /// <summary>
    /// The value is stored unparsed and isEnabled starts true; nothing is split or validated until
    /// the build method is called.
    /// </summary>
    public ArgumentNodeBuilder(string value, ReportElement element)
    {
        eqwd = value;
        target = element;
        isEnabled = true;
    }
    /// <summary>
    /// Intentionally does nothing, so passing an element here has no effect on this node.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    /// <summary>
    /// Each part count from one to four fills the same four slots on target.dviv; a value with zero
    /// parts or more than four adds nothing at all.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        int length;
        // Splitting on a single space decides which branch below runs, so parts.Length is the only
        // thing that selects the layout.
        string[] parts = UtilityHelpers.SplitWithDelimiters(eqwd, new char[1]
        {
            ' '
        });
        // With one part every slot gets parts[0]; for example "5" gives all four entries the value
        // 5.
        if (parts.Length == 1)
        {
            NamedNode2 nameNode = new NamedNode2(parts[0], target);
            // The parsed length is turned back into a string for eqwe; the local length only
            // carries that intermediate value and is overwritten by each later parse.
            nameNode.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724495), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724495), nameNode);
            TitledItem titledItem = new TitledItem(parts[0], target);
            titledItem.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724555), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724555), titledItem);
            CmykLabelProvider labelProvider = new CmykLabelProvider(parts[0], target);
            labelProvider.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724566), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724566), labelProvider);
            DisplayNameProvider3 displayName = new DisplayNameProvider3(parts[0], target);
            displayName.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724579), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724579), displayName);
        }
        // With two parts the first two slots share parts[0] and the last two share parts[1]; for
        // example "1 2" gives NamedNode2 and TitledItem 1, and the other two 2.
        if (parts.Length == 2)
        {
            NamedNode2 nameNode = new NamedNode2(parts[0], target);
            nameNode.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724495), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724495), nameNode);
            TitledItem titledItem = new TitledItem(parts[0], target);
            titledItem.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724555), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724555), titledItem);
            CmykLabelProvider labelProvider = new CmykLabelProvider(parts[1], target);
            labelProvider.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724566), parts[1])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724566), labelProvider);
            DisplayNameProvider3 displayName = new DisplayNameProvider3(parts[1], target);
            displayName.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724579), parts[1])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724579), displayName);
        }
        // With three parts NamedNode2 takes parts[0], TitledItem takes parts[2], and the middle
        // part feeds both remaining slots; "1 2 3" gives 1, 3, 2 and 2.
        if (parts.Length == 3)
        {
            NamedNode2 nameNode = new NamedNode2(parts[0], target);
            nameNode.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724495), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724495), nameNode);
            TitledItem titledItem = new TitledItem(parts[2], target);
            titledItem.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724555), parts[2])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724555), titledItem);
            CmykLabelProvider labelProvider = new CmykLabelProvider(parts[1], target);
            labelProvider.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724566), parts[1])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724566), labelProvider);
            DisplayNameProvider3 displayName = new DisplayNameProvider3(parts[1], target);
            displayName.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724579), parts[1])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724579), displayName);
        }
        // With four parts each slot gets its own part, taken in the order 0, 2, 3 and 1; "1 2 3 4"
        // gives NamedNode2 1, TitledItem 3, CmykLabelProvider 4 and DisplayNameProvider3 2.
        if (parts.Length == 4)
        {
            NamedNode2 nameNode = new NamedNode2(parts[0], target);
            nameNode.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724495), parts[0])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724495), nameNode);
            TitledItem titledItem = new TitledItem(parts[2], target);
            titledItem.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724555), parts[2])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724555), titledItem);
            CmykLabelProvider labelProvider = new CmykLabelProvider(parts[3], target);
            labelProvider.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724566), parts[3])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724566), labelProvider);
            DisplayNameProvider3 displayName = new DisplayNameProvider3(parts[1], target);
            displayName.eqwe = (length = UnitParser.ParseLength(StringDecoder2.GetString(1580724579), parts[1])).ToString();
            target.dviv.Add(StringDecoder2.GetString(1580724579), displayName);
        }
    }
}
/// <summary>
/// Builds JSON-like text from object graphs by reflection. Serialize handles the top-level shape
/// (list or object), and SerializeValue picks a scalar format or recurses back into Serialize.
/// </summary>
internal sealed class JsonSerializer2
{
    public static readonly char Separator = ',';
    /// <summary>
    /// A null root returns an empty string rather than a literal, unlike nested nulls, which
    /// SerializeValue writes through its own decoded text.
    /// </summary>
    public static string Serialize(object value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        System.Text.StringBuilder builder;
        Type type = value.GetType();
        int index;
        // Generic types are enumerated as a list. Every item is followed by a separator, and the
        // trailing one is trimmed afterwards.
        if (type.IsGenericType)
        {
            builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580709942));
            foreach (object item in (IEnumerable)value)
            {
                builder.Append(SerializeValue(item));
                builder.Append(Separator.ToString());
            }
            // Only the final separator is removed; with no items the last character is whatever
            // the opening text ends with, so nothing is trimmed.
            if (builder[builder.Length - 1] == Separator)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append(']');
            return builder.ToString();
        }
        // Non-generic values are written as objects, one name and value pair per public property,
        // in the order reflection returns them.
        System.Text.StringBuilder objectBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1580711842));
        System.Reflection.PropertyInfo[] properties = type.GetProperties();
        for (index = 0; index < properties.Length; index++)
        {
            System.Reflection.PropertyInfo propertyInfo = properties[index];
            object propertyValue = propertyInfo.GetValue(value, null);
            objectBuilder.AppendFormat(StringDecoder2.GetString(1579551894), propertyInfo.Name, SerializeValue(propertyValue));
            // A comma is placed only between properties, so for three properties it is appended
            // after the first and second but not after the third.
            if (index < properties.Length - 1)
            {
                objectBuilder.Append(',');
            }
        }
        objectBuilder.Append('}');
        return objectBuilder.ToString();
    }
    /// <summary>
    /// Picks a format by runtime type. Strings and dates are wrapped in the same decoded delimiter
    /// text, and any type not listed is handed back to Serialize.
    /// </summary>
    private static string SerializeValue(object value)
    {
        if (value == null)
        {
            return StringDecoder2.GetString(1580709356);
        }
        if (value is string)
        {
            return StringDecoder2.GetString(1580700880) + EscapeString(value.ToString()) + StringDecoder2.GetString(1580700880);
        }
        if (value is bool)
        {
            // Boolean.ToString gives True or False, so lowercasing yields true or false.
            return value.ToString().ToLower();
        }
        if (value is int || value is long || value is float || value is double)
        {
            // The invariant culture keeps a decimal point in all locales, so 1.5 is written as 1.5
            // and never as 1,5.
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value is DateTime)
        {
            System.DateTime date = default(System.DateTime);
            date = (System.DateTime)value;
            // The date is formatted with a decoded pattern and wrapped in the same delimiter text
            // used for strings.
            return StringDecoder2.GetString(1580700880) + date.ToString(StringDecoder2.GetString(1579551910)) + StringDecoder2.GetString(1580700880);
        }
        // Any other value, such as a decimal or a nested class, goes through Serialize, so nesting
        // depth follows the object graph.
        return Serialize(value);
    }
    /// <summary>
    /// Puts a backslash before each backslash or double quote and copies every other character
    /// unchanged; for example a"b becomes a\"b.
    /// </summary>
    private static string EscapeString(string value)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        string text = value;
        foreach (char c in text)
        {
            if (c == '\\' || c == '"')
            {
                stringBuilder.Append('\\');
            }
            stringBuilder.Append(c);
        }
        return stringBuilder.ToString();
    }
}
/// <summary>
/// Supplies a fixed table of 100 bindings to RangeTableBase. The IndexComparer arguments run from
/// 12081 to 12180 in steps of one, every entry is flagged Mapped, and the third values rise
/// strictly from first to last.
/// </summary>
internal sealed class EntryCatalog2 : RangeTableBase<EntryCatalog2>
{
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
    {
        // The order and length of this array are part of the table. Entries pair consecutive
        // comparer indices with increasing mapped values, so inserting or reordering one shifts
        // every pairing after it.
        return new ResolvedBinding[100]
        {
            new ResolvedBinding((ValueMapper)new IndexComparer(12081), EntryFlags.Mapped, 24062),
            new ResolvedBinding((ValueMapper)new IndexComparer(12082), EntryFlags.Mapped, 24178),
            new ResolvedBinding((ValueMapper)new IndexComparer(12083), EntryFlags.Mapped, 24186),
            new ResolvedBinding((ValueMapper)new IndexComparer(12084), EntryFlags.Mapped, 24191),
            new ResolvedBinding((ValueMapper)new IndexComparer(12085), EntryFlags.Mapped, 24308),
            new ResolvedBinding((ValueMapper)new IndexComparer(12086), EntryFlags.Mapped, 24318),
            new ResolvedBinding((ValueMapper)new IndexComparer(12087), EntryFlags.Mapped, 24331),
            new ResolvedBinding((ValueMapper)new IndexComparer(12088), EntryFlags.Mapped, 24339),
            new ResolvedBinding((ValueMapper)new IndexComparer(12089), EntryFlags.Mapped, 24400),
            new ResolvedBinding((ValueMapper)new IndexComparer(12090), EntryFlags.Mapped, 24417),
            new ResolvedBinding((ValueMapper)new IndexComparer(12091), EntryFlags.Mapped, 24435),
            new ResolvedBinding((ValueMapper)new IndexComparer(12092), EntryFlags.Mapped, 24515),
            new ResolvedBinding((ValueMapper)new IndexComparer(12093), EntryFlags.Mapped, 25096),
            new ResolvedBinding((ValueMapper)new IndexComparer(12094), EntryFlags.Mapped, 25142),
            new ResolvedBinding((ValueMapper)new IndexComparer(12095), EntryFlags.Mapped, 25163),
            new ResolvedBinding((ValueMapper)new IndexComparer(12096), EntryFlags.Mapped, 25903),
            new ResolvedBinding((ValueMapper)new IndexComparer(12097), EntryFlags.Mapped, 25908),
            new ResolvedBinding((ValueMapper)new IndexComparer(12098), EntryFlags.Mapped, 25991),
            new ResolvedBinding((ValueMapper)new IndexComparer(12099), EntryFlags.Mapped, 26007),
            new ResolvedBinding((ValueMapper)new IndexComparer(12100), EntryFlags.Mapped, 26020),
            new ResolvedBinding((ValueMapper)new IndexComparer(12101), EntryFlags.Mapped, 26041),
            new ResolvedBinding((ValueMapper)new IndexComparer(12102), EntryFlags.Mapped, 26080),
            new ResolvedBinding((ValueMapper)new IndexComparer(12103), EntryFlags.Mapped, 26085),
            new ResolvedBinding((ValueMapper)new IndexComparer(12104), EntryFlags.Mapped, 26352),
            new ResolvedBinding((ValueMapper)new IndexComparer(12105), EntryFlags.Mapped, 26376),
            new ResolvedBinding((ValueMapper)new IndexComparer(12106), EntryFlags.Mapped, 26408),
            new ResolvedBinding((ValueMapper)new IndexComparer(12107), EntryFlags.Mapped, 27424),
            new ResolvedBinding((ValueMapper)new IndexComparer(12108), EntryFlags.Mapped, 27490),
            new ResolvedBinding((ValueMapper)new IndexComparer(12109), EntryFlags.Mapped, 27513),
            new ResolvedBinding((ValueMapper)new IndexComparer(12110), EntryFlags.Mapped, 27571),
            new ResolvedBinding((ValueMapper)new IndexComparer(12111), EntryFlags.Mapped, 27595),
            new ResolvedBinding((ValueMapper)new IndexComparer(12112), EntryFlags.Mapped, 27604),
            new ResolvedBinding((ValueMapper)new IndexComparer(12113), EntryFlags.Mapped, 27611),
            new ResolvedBinding((ValueMapper)new IndexComparer(12114), EntryFlags.Mapped, 27663),
            new ResolvedBinding((ValueMapper)new IndexComparer(12115), EntryFlags.Mapped, 27668),
            new ResolvedBinding((ValueMapper)new IndexComparer(12116), EntryFlags.Mapped, 27700),
            new ResolvedBinding((ValueMapper)new IndexComparer(12117), EntryFlags.Mapped, 28779),
            new ResolvedBinding((ValueMapper)new IndexComparer(12118), EntryFlags.Mapped, 29226),
            new ResolvedBinding((ValueMapper)new IndexComparer(12119), EntryFlags.Mapped, 29238),
            new ResolvedBinding((ValueMapper)new IndexComparer(12120), EntryFlags.Mapped, 29243),
            new ResolvedBinding((ValueMapper)new IndexComparer(12121), EntryFlags.Mapped, 29247),
            new ResolvedBinding((ValueMapper)new IndexComparer(12122), EntryFlags.Mapped, 29255),
            new ResolvedBinding((ValueMapper)new IndexComparer(12123), EntryFlags.Mapped, 29273),
            new ResolvedBinding((ValueMapper)new IndexComparer(12124), EntryFlags.Mapped, 29275),
            new ResolvedBinding((ValueMapper)new IndexComparer(12125), EntryFlags.Mapped, 29356),
            new ResolvedBinding((ValueMapper)new IndexComparer(12126), EntryFlags.Mapped, 29572),
            new ResolvedBinding((ValueMapper)new IndexComparer(12127), EntryFlags.Mapped, 29577),
            new ResolvedBinding((ValueMapper)new IndexComparer(12128), EntryFlags.Mapped, 29916),
            new ResolvedBinding((ValueMapper)new IndexComparer(12129), EntryFlags.Mapped, 29926),
            new ResolvedBinding((ValueMapper)new IndexComparer(12130), EntryFlags.Mapped, 29976),
            new ResolvedBinding((ValueMapper)new IndexComparer(12131), EntryFlags.Mapped, 29983),
            new ResolvedBinding((ValueMapper)new IndexComparer(12132), EntryFlags.Mapped, 29992),
            new ResolvedBinding((ValueMapper)new IndexComparer(12133), EntryFlags.Mapped, 30000),
            new ResolvedBinding((ValueMapper)new IndexComparer(12134), EntryFlags.Mapped, 30091),
            new ResolvedBinding((ValueMapper)new IndexComparer(12135), EntryFlags.Mapped, 30098),
            new ResolvedBinding((ValueMapper)new IndexComparer(12136), EntryFlags.Mapped, 30326),
            new ResolvedBinding((ValueMapper)new IndexComparer(12137), EntryFlags.Mapped, 30333),
            new ResolvedBinding((ValueMapper)new IndexComparer(12138), EntryFlags.Mapped, 30382),
            new ResolvedBinding((ValueMapper)new IndexComparer(12139), EntryFlags.Mapped, 30399),
            new ResolvedBinding((ValueMapper)new IndexComparer(12140), EntryFlags.Mapped, 30446),
            new ResolvedBinding((ValueMapper)new IndexComparer(12141), EntryFlags.Mapped, 30683),
            new ResolvedBinding((ValueMapper)new IndexComparer(12142), EntryFlags.Mapped, 30690),
            new ResolvedBinding((ValueMapper)new IndexComparer(12143), EntryFlags.Mapped, 30707),
            new ResolvedBinding((ValueMapper)new IndexComparer(12144), EntryFlags.Mapped, 31034),
            new ResolvedBinding((ValueMapper)new IndexComparer(12145), EntryFlags.Mapped, 31160),
            new ResolvedBinding((ValueMapper)new IndexComparer(12146), EntryFlags.Mapped, 31166),
            new ResolvedBinding((ValueMapper)new IndexComparer(12147), EntryFlags.Mapped, 31348),
            new ResolvedBinding((ValueMapper)new IndexComparer(12148), EntryFlags.Mapped, 31435),
            new ResolvedBinding((ValueMapper)new IndexComparer(12149), EntryFlags.Mapped, 31481),
            new ResolvedBinding((ValueMapper)new IndexComparer(12150), EntryFlags.Mapped, 31859),
            new ResolvedBinding((ValueMapper)new IndexComparer(12151), EntryFlags.Mapped, 31992),
            new ResolvedBinding((ValueMapper)new IndexComparer(12152), EntryFlags.Mapped, 32566),
            new ResolvedBinding((ValueMapper)new IndexComparer(12153), EntryFlags.Mapped, 32593),
            new ResolvedBinding((ValueMapper)new IndexComparer(12154), EntryFlags.Mapped, 32650),
            new ResolvedBinding((ValueMapper)new IndexComparer(12155), EntryFlags.Mapped, 32701),
            new ResolvedBinding((ValueMapper)new IndexComparer(12156), EntryFlags.Mapped, 32769),
            new ResolvedBinding((ValueMapper)new IndexComparer(12157), EntryFlags.Mapped, 32780),
            new ResolvedBinding((ValueMapper)new IndexComparer(12158), EntryFlags.Mapped, 32786),
            new ResolvedBinding((ValueMapper)new IndexComparer(12159), EntryFlags.Mapped, 32819),
            new ResolvedBinding((ValueMapper)new IndexComparer(12160), EntryFlags.Mapped, 32895),
            new ResolvedBinding((ValueMapper)new IndexComparer(12161), EntryFlags.Mapped, 32905),
            new ResolvedBinding((ValueMapper)new IndexComparer(12162), EntryFlags.Mapped, 33251),
            new ResolvedBinding((ValueMapper)new IndexComparer(12163), EntryFlags.Mapped, 33258),
            new ResolvedBinding((ValueMapper)new IndexComparer(12164), EntryFlags.Mapped, 33267),
            new ResolvedBinding((ValueMapper)new IndexComparer(12165), EntryFlags.Mapped, 33276),
            new ResolvedBinding((ValueMapper)new IndexComparer(12166), EntryFlags.Mapped, 33292),
            new ResolvedBinding((ValueMapper)new IndexComparer(12167), EntryFlags.Mapped, 33307),
            new ResolvedBinding((ValueMapper)new IndexComparer(12168), EntryFlags.Mapped, 33311),
            new ResolvedBinding((ValueMapper)new IndexComparer(12169), EntryFlags.Mapped, 33390),
            new ResolvedBinding((ValueMapper)new IndexComparer(12170), EntryFlags.Mapped, 33394),
            new ResolvedBinding((ValueMapper)new IndexComparer(12171), EntryFlags.Mapped, 33400),
            new ResolvedBinding((ValueMapper)new IndexComparer(12172), EntryFlags.Mapped, 34381),
            new ResolvedBinding((ValueMapper)new IndexComparer(12173), EntryFlags.Mapped, 34411),
            new ResolvedBinding((ValueMapper)new IndexComparer(12174), EntryFlags.Mapped, 34880),
            new ResolvedBinding((ValueMapper)new IndexComparer(12175), EntryFlags.Mapped, 34892),
            new ResolvedBinding((ValueMapper)new IndexComparer(12176), EntryFlags.Mapped, 34915),
            new ResolvedBinding((ValueMapper)new IndexComparer(12177), EntryFlags.Mapped, 35198),
            new ResolvedBinding((ValueMapper)new IndexComparer(12178), EntryFlags.Mapped, 35211),
            new ResolvedBinding((ValueMapper)new IndexComparer(12179), EntryFlags.Mapped, 35282),
            new ResolvedBinding((ValueMapper)new IndexComparer(12180), EntryFlags.Mapped, 35328)
        };
    }
}
/// <summary>
/// Packed monochrome image with one bit per pixel, stored row by row with the most significant bit
/// first. Reads outside the grid come back as zero through GetBit and cursors, while writers index
/// rows directly.
/// </summary>
internal sealed class BitGrid
{
    /// <summary>
    /// Holds height rows of stride bytes plus one trailing byte that Fill never touches.
    /// </summary>
    private byte[] data;
    private int stride;
    private int width;
    private int height;
    /// <summary>
    /// Start offset of each row in data, precomputed so every row lookup is a single array read.
    /// </summary>
    private int[] rowOffsets;
    internal BitGrid(int width, int height)
    {
        this.width = width;
        this.height = height;
        // Rounds the width up to whole bytes; a width of 10 gives (10 + 7) >> 3 = 2 bytes per row.
        stride = this.width + 7 >> 3;
        // The extra byte past the last row is zeroed here and is left out by Fill, which stops at
        // Length - 1.
        data = new byte[this.height * stride + 1];
        data[this.height * stride] = 0;
        int offset = 0;
        rowOffsets = new int[this.height];
        for (int i = 0; i < this.height; i++)
        {
            rowOffsets[i] = offset;
            offset += stride;
        }
    }
    /// <summary>
    /// These five functions are the per-byte or per-bit combiners that Combine passes to Blit; each
    /// takes the target value first and the source value second.
    /// </summary>
    private int And(byte target, int source)
    {
        return target & source;
    }
    private int Or(byte target, int source)
    {
        return target | source;
    }
    private int Xor(byte target, int source)
    {
        return target ^ source;
    }
    private int Xnor(byte target, int source)
    {
        return ~(target ^ source);
    }
    private int Replace(byte target, int source)
    {
        return source;
    }
    /// <summary>
    /// Writes the value to every row byte but skips the trailing spare byte, so it stays zero.
    /// </summary>
    internal void Fill(byte value)
    {
        int index = 0;
        for (int i = 0; i < data.Length - 1; i++)
        {
            data[index++] = value;
        }
    }
    internal void FillOnes()
    {
        Fill(byte.MaxValue);
    }
    /// <summary>
    /// Copies one whole row of stride bytes in place; both row indices must be within 0 to height -
    /// 1, because rowOffsets is indexed without checks.
    /// </summary>
    internal void CopyRow(int targetRow, int sourceRow)
    {
        Buffer.BlockCopy(data, rowOffsets[sourceRow], data, rowOffsets[targetRow], stride);
    }
    /// <summary>
    /// Walks one row bit by bit. ByteIndex and BitShift locate the current bit, Position counts
    /// pixels and may start negative, and IsValid turns false once the row is used up.
    /// </summary>
    internal struct BitCursor
    {
        public int ByteIndex;
        public int BitShift;
        public int Position;
        public bool IsValid;
    }
    /// <summary>
    /// Returns a default cursor, with IsValid false, when y is out of range or x is at or past the
    /// width; such a cursor reads only zeros.
    /// </summary>
    internal BitCursor GetCursor(int x, int y)
    {
        BitCursor result = default(BitCursor);
        if (y < height && y >= 0 && x < width)
        {
            // Any x at or below zero starts at the first bit of the row; a negative x is kept in
            // Position so ReadNext can produce leading zeros first.
            if (x <= 0)
            {
                result.ByteIndex = rowOffsets[y];
                result.BitShift = 7;
            }
            else
            {
                result.ByteIndex = rowOffsets[y] + (x >> 3);
                result.BitShift = 7 - x % 8;
            }
            result.Position = x;
            result.IsValid = true;
        }
        return result;
    }
    internal int ReadBit(BitCursor cursor)
    {
        return data[cursor.ByteIndex] >> cursor.BitShift & 1;
    }
    /// <summary>
    /// Bounds-checked read that returns 0 outside the grid; x = 10 reads byte 1 of the row at shift
    /// 7 - 2 = 5.
    /// </summary>
    internal int GetBit(int x, int y)
    {
        if (x >= 0 && y >= 0 && x < width && y < height)
        {
            return (data[rowOffsets[y] + (x >> 3)] >> 7 - x % 8) & 1;
        }
        return 0;
    }
    /// <summary>
    /// Same bit arithmetic as GetBit but without bounds checks, so the caller must keep x and y in
    /// range.
    /// </summary>
    internal int ReadBitFromRow(int x, int y)
    {
        return (data[rowOffsets[y] + (x >> 3)] >> 7 - x % 8) & 1;
    }
    /// <summary>
    /// Reads bit number bit counted from a raw byte offset, letting Blit address a source row
    /// without going through row indices.
    /// </summary>
    internal int ReadBitAt(int offset, int bit)
    {
        return (data[offset + (bit >> 3)] >> 7 - bit % 8) & 1;
    }
    private int GetRowOffset(int row)
    {
        return rowOffsets[row];
    }
    /// <summary>
    /// No bounds checks are done; x and y must lie inside the grid. The mask sets or clears only
    /// the addressed bit and leaves its seven neighbours alone.
    /// </summary>
    internal void SetBit(int x, int y, bool value)
    {
        int index = rowOffsets[y] + (x >> 3);
        int shift = 7 - x % 8;
        byte mask = (byte)(1 << shift);
        if (value)
        {
            data[index] |= mask;
        }
        else
        {
            data[index] &= (byte)(~mask);
        }
    }
    internal void SetBit(int x, int y)
    {
        SetBit(x, y, true);
    }
    internal void ClearBit(int x, int y)
    {
        SetBit(x, y, false);
    }
    /// <summary>
    /// Returns the current pixel and advances the cursor by one; an invalid cursor returns 0 and
    /// does not move.
    /// </summary>
    internal int ReadNext(ref BitCursor cursor)
    {
        int result = 0;
        if (cursor.IsValid)
        {
            // While Position is negative the call returns 0 and only counts up, so a cursor from x
            // = -2 yields two zeros before pixel 0.
            if (cursor.Position < 0)
            {
                cursor.Position++;
            }
            else
            {
                result = ReadBit(cursor);
                if (cursor.BitShift == 0)
                {
                    cursor.ByteIndex++;
                    cursor.BitShift = 7;
                }
                else
                {
                    cursor.BitShift--;
                }
                int next = cursor.Position + 1;
                cursor.Position = next;
                // Reading the pixel at width - 1 invalidates the cursor, so later calls return 0
                // instead of running into the next row.
                if (next == width)
                {
                    cursor.IsValid = false;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Returns the backing array itself, including the spare trailing byte, so any write to it
    /// changes this grid.
    /// </summary>
    internal byte[] GetBytes()
    {
        return data;
    }
    internal int GetWidth()
    {
        return width;
    }
    internal int GetHeight()
    {
        return height;
    }
    /// <summary>
    /// Blends source into this grid with its top-left corner at (x, y), which may be negative. A
    /// mode outside the five listed cases does nothing.
    /// </summary>
    internal void Combine(BitGrid source, int x, int y, BlendMode4 mode)
    {
        // Skips the call when the source lies wholly off the grid, for example x at or past the
        // width or x below -source width.
        if (x >= GetWidth() || y >= GetHeight() || x < -source.GetWidth() || y < -source.GetHeight())
        {
            return;
        }
        switch (mode)
        {
            default:
                return;
            case BlendMode4.And:
                Blit(source, x, y, And);
                return;
            case BlendMode4.Xor:
                Blit(source, x, y, Xor);
                return;
            case BlendMode4.Xnor:
                Blit(source, x, y, Xnor);
                return;
            case BlendMode4.Replace:
                Blit(source, x, y, Replace);
                return;
            case BlendMode4.Or:
                Blit(source, x, y, Or);
                return;
        }
    }
    /// <summary>
    /// The byte parameter is the target value and the int parameter the source value; a result is
    /// used either as a whole byte or by its lowest bit.
    /// </summary>
    internal delegate int BitOperation(byte p0, int p1);
    private byte GetByte(int index)
    {
        return data[index];
    }
    /// <summary>
    /// Walks every source row that lands inside this grid and combines it column by column, taking
    /// whole bytes where target and source bytes line up.
    /// </summary>
    internal void Blit(BitGrid source, int x, int y, BitOperation operation)
    {
        // Source columns that would land left of target column 0 are skipped; x = -3 starts at
        // source column 3.
        int startX = ((x >= 0) ? 0 : Math.Abs(x));
        // Clips on the right; with a target width of 20, x = 15 and a source width of 10, endX is
        // 20 - 15 = 5.
        int endX = ((x + source.GetWidth() >= GetWidth()) ? (GetWidth() - x) : source.GetWidth());
        // Byte-at-a-time work is only attempted when x is a multiple of 8, because only then do
        // source bytes fall on target byte boundaries.
        int aligned = ((x & 7) == 0) ? 1 : 0;
        for (int i = 0; i < source.GetHeight(); i++)
        {
            if (y + i >= 0 && y + i < GetHeight())
            {
                int row = y + i;
                int targetRowOffset = rowOffsets[row];
                int sourceRowOffset = source.GetRowOffset(i);
                // Last byte boundary in target columns up to the clipped end; x = 8 with endX = 16
                // gives (24 >> 3) << 3 = 24.
                int alignedEnd = (endX + x >> 3) << 3;
                int j;
                for (j = startX; j < endX; j++)
                {
                    int targetX = x + j;
                    int byteIndex = targetRowOffset + (targetX >> 3);
                    int bitInByte = targetX % 8;
                    // On the whole-byte path j moves 7 here plus 1 from the loop, so the loop goes
                    // on eight columns later; with x = 8 and endX = 16, j takes only the values 0
                    // and 8.
                    if (aligned != 0 && bitInByte == 0 && targetX < alignedEnd)
                    {
                        data[byteIndex] = (byte)operation(data[byteIndex], source.GetByte(sourceRowOffset + (j >> 3)));
                        j += 7;
                        continue;
                    }
                    // On the bit path the operation sees the target bit and the source bit, and
                    // only a result whose low bit is 1 writes a bit, by setting it in the target.
                    int shift = 7 - bitInByte;
                    byte targetBit = (byte)(data[byteIndex] >> shift & 1);
                    int sourceBit = source.ReadBitAt(sourceRowOffset, j);
                    byte mask = (byte)(1 << shift);
                    if ((operation(targetBit, sourceBit) & 1) != 0)
                    {
                        data[byteIndex] |= mask;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes the grid to a BMP file at path. Set bits become white pixels, and clear bits keep the
    /// colour the new Bitmap starts with.
    /// </summary>
    internal void SaveBitmap(string path)
    {
        Bitmap bitmap = new Bitmap(GetWidth(), GetHeight());
        for (int i = 0; i < GetWidth(); i++)
        {
            for (int j = 0; j < GetHeight(); j++)
            {
                if (GetBit(i, j) != 0)
                {
                    bitmap.SetPixel(i, j, Color.White);
                }
            }
        }
        bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
    }
    /// <summary>
    /// Copies a rectangle into a new grid of the given size. Source pixels outside this grid read
    /// as 0 through GetBit, so an area past the edge comes out cleared.
    /// </summary>
    internal BitGrid Extract(int x, int y, int extractWidth, int extractHeight)
    {
        BitGrid result = new BitGrid(extractWidth, extractHeight);
        for (int i = 0; i < extractHeight; i++)
        {
            for (int j = 0; j < extractWidth; j++)
            {
                if (GetBit(x + j, y + i) != 0)
                {
                    result.SetBit(j, i);
                }
            }
        }
        return result;
    }
}
/// <summary>
/// Pass-through stream filter: it reports the kind it was built with and copies data unchanged.
/// </summary>
internal sealed class StreamWrapper2 : IStreamFilter2
{
    private ObjectKind3 kind;
    public StreamWrapper2(ObjectKind3 kind)
    {
        this.kind = kind;
    }
    public ObjectKind3 CreateContext()
    {
        return kind;
    }
    /// <summary>
    /// flags and parameters are not read; the whole input is copied to output through
    /// PdfUtility.CopyStream.
    /// </summary>
    public void Transform(Stream input, Stream output, int flags, params object[] parameters)
    {
        PdfUtility.CopyStream(input, output);
    }
    /// <summary>
    /// Always reports false for this filter.
    /// </summary>
    public bool IsReversible()
    {
        return false;
    }
}
