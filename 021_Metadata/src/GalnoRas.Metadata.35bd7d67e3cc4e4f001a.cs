/*
 * Provides small metadata helpers that share one lookup source: every display string, message and
 * format comes from StringTable.GetTagName by numeric id. Enum name tables and string-to-string
 * interpreters translate raw property values to display values and back. A gap check tests whether
 * ordered spans sit close together, a counted error message embeds its count in its text, and a
 * key-derived codec turns characters into other characters through two per-instance byte arrays. A
 * property builder picks a numeric kind per factory, and a descriptor collection yields two fixed
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;


internal static class SpanGapValidator
{
    
    /// <summary>
    /// Spans are read as parallel arrays, so span i runs from starts[i] for lengths[i] units, and
    /// each gap is the next start minus the previous end. For example, starts {0,10}, lengths {4,2}
    /// and maxGap 6 give 10-(0+4)=6, which is not below 6, so the result is false. A gap must be
    /// strictly below maxGap. Empty or one-element arrays run no iterations and return true.
    /// </summary>
    public static bool IsWithinGapLimit(uint[] starts, uint[] lengths, uint maxGap)
    {
        // Mismatched lengths would make the pairing of starts and lengths meaningless, so they
        // throw before any span is read.
        if ((starts.Length != lengths.Length))
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299349));
        }
        for (int i = 0; (i < (starts.Length - 1)); i++)
        {
            if (((starts[(i + 1)] - (starts[i] + lengths[i])) 
                        >= maxGap))
            {
                return false;
            }
        }
        return true;
    }
}

internal sealed class NegativeCodeNames : EnumValueInterpreter<int>
{
    
    /// <summary>
    /// Has the same single entry, key -1 with the same string id, as FallbackNameTable.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>() {
            {
                -1,
                StringTable.GetTagName(-510310054)}};
}

internal sealed class StatusCodeNames : EnumValueInterpreter<int>
{
    
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>() {
            {
                0,
                StringTable.GetTagName(-510311088)},
            {
                1,
                StringTable.GetTagName(-510329934)},
            {
                2,
                StringTable.GetTagName(-510329966)}};
}

internal sealed class ArrayElementInterpreter3 : ValueInterpreterBase, GalnoRas.Metadata.Common.IEnumValueInterpreter
{
    
    /// <summary>
    /// Maps raw string keys to display strings. The reverse mapping in UninterpretValue searches
    /// the values of this same map.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> valueMap = new System.Collections.Generic.Dictionary<string, string>() {
            {
                StringTable.GetTagName(-510347427),
                StringTable.GetTagName(-510347483)},
            {
                StringTable.GetTagName(-510347405),
                StringTable.GetTagName(-510347468)},
            {
                StringTable.GetTagName(-510280012),
                StringTable.GetTagName(-510347520)}};
    
    public override GalnoRas.Metadata.Common.MetadataPropertyType InterpretedValueType
    {
        get
        {
            // With no descriptor the type is Empty. ByteArray also breaks out of the switch to
            // Empty, so byte arrays get no element type. Every other array type maps to its
            // element type.
            if ((this.GetPropertyDescriptor() != null))
            {
                switch (this.GetPropertyDescriptor().Type)
                {
                    case GalnoRas.Metadata.Common.MetadataPropertyType.ByteArray:
                        break;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.LongArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Long;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.IntegerArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Integer;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.DoubleArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Double;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.StringArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.String;
                }
            }
            return GalnoRas.Metadata.Common.MetadataPropertyType.Empty;
        }
    }
    
    internal override GalnoRas.Metadata.Common.PropertyValue InterpretValue(GalnoRas.Metadata.Common.PropertyValue propertyValue)
    {
        // Values that fail bvm produce null rather than a mapped value.
        if (bvm(propertyValue.RawValue))
        {
            // The direct cast throws if RawValue is not a string. A string that is not a key in
            // valueMap makes the Dictionary indexer throw KeyNotFoundException.
            string key = ((System.String)(propertyValue.RawValue));
            return new GalnoRas.Metadata.Common.PropertyValue(valueMap[key]);
        }
        return null;
    }
    
    internal override GalnoRas.Metadata.Common.PropertyValue UninterpretValue(GalnoRas.Metadata.Common.PropertyValue propertyValue)
    {
        System.Collections.Generic.KeyValuePair<string, string> entry = new KeyValuePair<string, string>();
        object[] inputVals = new object[] {
                propertyValue.RawValue};
        object value = inputVals[0];
        // Linear reverse lookup: the first entry whose display value equals the input under
        // object.Equals gives back its raw key. If nothing matches, the method returns null.
        foreach (var curEntry in valueMap)
        {
            entry = curEntry;
            if (!object.Equals(entry.Value, value))
            {
                continue;
            }
            return new GalnoRas.Metadata.Common.PropertyValue(entry.Key);
        }
        return null;
    }
    
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange
    {
        get;
    }
}

internal sealed class BoundedCounter : ErrorMessage
{
    
    /// <summary>
    /// Always positive once construction succeeds, because the constructor rejects zero and
    /// negative values.
    /// </summary>
    private int count;

    /// <summary>
    /// Base constructor arguments are evaluated before the body, so FormatLabel runs on the count
    /// before the range check can throw.
    /// </summary>
    public BoundedCounter(string name, int count) :
            base(name, FormatLabel(count))
    {
        if ((count <= 0))
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510360994), StringTable.GetTagName(-510361045));
        }
        this.SetCount(count);
    }
    
    public int GetCount()
    {
        return this.count;
    }
    
    private void SetCount(int value)
    {
        this.count = value;
    }
    
    internal static string FormatLabel(int count)
    {
        // The invariant culture keeps the digits the same on every machine locale. The table
        // format string receives the label as argument 0 and the count as argument 1.
        CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        string format = StringTable.GetTagName(-510264670);
        string label = StringTable.GetTagName(-510361062);
        int value = count;
        string result = string.Format(culture, format, label, value);
        return result;
    }
}

internal sealed class ByteMatrixCodec : CharDecoderBase
{
    
    /// <summary>
    /// Builds the two key-derived arrays that every encode and decode step reads. keyBytes and
    /// reversedBytes come from the same ASCII encoding, so both have the key's length. That length
    /// must cover the lengths of kke() and kkf(), or the indexing throws.
    /// </summary>
    internal ByteMatrixCodec(string key) :
            base(key)
    {
        byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
        byte[] reversedBytes = System.Text.Encoding.ASCII.GetBytes(key);
        System.Array.Reverse(reversedBytes, 0, reversedBytes.Length);
        // The first pass fills kkf from the reversed key masked by table row 0 and XORed with row
        // 1.
        for (int i = 0; i < kke().Length; i++)
        {
            this.kkf()[i] = (byte)(((KeyTables.tables[0, i] & reversedBytes[i]) 
                        ^ KeyTables.tables[1, i]));
        }
        // This pass must run second, because it reads the kkf values the first pass wrote.
        for (int j = 0; j < kkf().Length; j++)
        {
            this.kke()[j] = (byte)((kkf()[j] 
                        ^ ((KeyTables.tables[1, j] / keyBytes[j]) 
                            | reversedBytes[j])));
        }
    }
    
    /// <summary>
    /// XORs the kke byte with the input character shifted by the difference of the kkf and ccr
    /// bytes at the same index. The sum is computed as an int and the cast keeps only its low 16
    /// bits.
    /// </summary>
    internal override char DecodeChar(string text, int index)
    {
        byte[] source = kke();
        byte current = source[index];
        ushort result = (ushort)((current 
                    ^ (text[index] 
                        + (kkf()[index] - ccr()[index]))));
        return ((char)(result));
    }
    
    /// <summary>
    /// The input text is never read, so the result depends only on the index: the kkf byte ORed
    /// with table row 1.
    /// </summary>
    internal override char EncodeChar(string text, int index)
    {
        byte[] source = kkf();
        byte current = source[index];
        byte[,] table = KeyTables.tables;
        ushort result = (ushort)((current | table[1, index]));
        return ((char)(result));
    }
    
    /// <summary>
    /// Like EncodeChar, the value comes from kkf and table row 1 at the index, and the text is not
    /// read.
    /// </summary>
    internal override char ResolveChar(string text, int index)
    {
        char result = '0';
        if (((index % 3) == 0))
        {
            result = ((char)((kkf()[index] | KeyTables.tables[1, index])));
        }
        else
        {
            result = ((char)((kkf()[index] | KeyTables.tables[1, index])));
        }
        return result;
    }
    
    /// <summary>
    /// Builds a new codec from the given key, so its arrays are derived again from that key rather
    /// than copied from this instance.
    /// </summary>
    internal override CharDecoderBase CloneFrom(string key)
    {
        ByteMatrixCodec codec = new ByteMatrixCodec(key);
        return codec;
    }
}

internal sealed partial class PropertyBuilder : ns
{
    
    /// <summary>
    /// Set only by the primary/secondary constructor.
    /// </summary>
    private int position;

    /// <summary>
    /// Kind 9 marks a primary entry and kind 10 any other. The value and the header are then
    /// recorded through the dcb overloads.
    /// </summary>
    internal PropertyBuilder(string name, bool isPrimary, int value, int position, ArchiveEntryHeader header) :
            base(name, ((baq)(((isPrimary) 
                            ? 9 : 10))))
    {
        this.dcb(value);
        this.dcb(header);
        this.position = position;
    }

    /// <summary>
    /// Uses kind 16 and records name, header and offset through dcb, while the size goes through
    /// dcc.
    /// </summary>
    internal static PropertyBuilder CreateFull(string name, ArchiveEntryHeader header, long offset, long size)
    {
        PropertyBuilder builder = new PropertyBuilder(name, ((baq)(16)));
        builder.dcb(name);
        builder.dcb(header);
        builder.dcb(offset);
        builder.dcc(size);
        return builder;
    }
    
    /// <summary>
    /// Kind 8, with no further data recorded.
    /// </summary>
    internal static PropertyBuilder CreateSimple(string name)
    {
        PropertyBuilder builder = new PropertyBuilder(name, ((baq)(8)));
        return builder;
    }
    
    /// <summary>
    /// Kind 11, with no further data recorded.
    /// </summary>
    internal static PropertyBuilder CreateAlternate(string name)
    {
        PropertyBuilder builder = new PropertyBuilder(name, ((baq)(11)));
        return builder;
    }
    
    public int GetPosition()
    {
        return this.position;
    }
}

internal sealed class DescriptorCollection : RawTagCollection
{
    
    /// <summary>
    /// An iterator, so each enumeration builds new descriptor instances in the same order. First
    /// comes an interpreted tag with id 0, raw type 4, update access, a ZlibMessages interpreter
    /// and no child tags. Then comes a named Long descriptor with the same access and interpreter.
    /// </summary>
    public override System.Collections.Generic.IEnumerator<GalnoRas.Metadata.Common.PropertyDescriptor> GetEnumerator()
    {
        yield return this.CreateInterpretedTag(0u, ((GalnoRas.Metadata.Formats.Raw.RawTagType)(((ushort)(4)))), GalnoRas.Metadata.Common.PropertyAccessLevels.Update, new ZlibMessages(), System.Array.Empty<GalnoRas.Metadata.Tagging.PropertyTag>());
        yield return new GalnoRas.Metadata.Common.PropertyDescriptor(StringTable.GetTagName(-510296114), GalnoRas.Metadata.Common.MetadataPropertyType.Long, GalnoRas.Metadata.Common.PropertyAccessLevels.Update, new ZlibMessages());
    }
}

internal sealed class FallbackNameTable : EnumValueInterpreter<int>
{
    
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>() {
            {
                -1,
                StringTable.GetTagName(-510310054)}};
}

internal sealed class IndexedNameTable2 : EnumValueInterpreter<int>
{
    
    /// <summary>
    /// Covers only keys 0 through 3.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>() {
            {
                0,
                StringTable.GetTagName(-510330291)},
            {
                1,
                StringTable.GetTagName(-510330324)},
            {
                2,
                StringTable.GetTagName(-510330352)},
            {
                3,
                StringTable.GetTagName(-510330379)}};
}

internal sealed class StringKeyInterpreter : ValueInterpreterBase, GalnoRas.Metadata.Common.IEnumValueInterpreter
{
    
    /// <summary>
    /// A two-entry map used the same way as ArrayElementInterpreter3's map: forward lookup by key,
    /// reverse search by value.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> valueMap = new System.Collections.Generic.Dictionary<string, string>() {
            {
                StringTable.GetTagName(-510347588),
                StringTable.GetTagName(-510347644)},
            {
                StringTable.GetTagName(-510347676),
                StringTable.GetTagName(-510347668)}};
    
    public override GalnoRas.Metadata.Common.MetadataPropertyType InterpretedValueType
    {
        get
        {
            if ((this.GetPropertyDescriptor() != null))
            {
                switch (this.GetPropertyDescriptor().Type)
                {
                    case GalnoRas.Metadata.Common.MetadataPropertyType.ByteArray:
                        break;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.LongArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Long;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.IntegerArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Integer;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.DoubleArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.Double;
                    case GalnoRas.Metadata.Common.MetadataPropertyType.StringArray:
                        return GalnoRas.Metadata.Common.MetadataPropertyType.String;
                }
            }
            return GalnoRas.Metadata.Common.MetadataPropertyType.Empty;
        }
    }
    
    internal override GalnoRas.Metadata.Common.PropertyValue InterpretValue(GalnoRas.Metadata.Common.PropertyValue propertyValue)
    {
        if (bvm(propertyValue.RawValue))
        {
            // Unlike ArrayElementInterpreter3, the as-cast yields null for a non-string value.
            // That null key then makes the Dictionary indexer throw ArgumentNullException, and a
            // missing key throws KeyNotFoundException.
            string key = (propertyValue.RawValue as string);
            GalnoRas.Metadata.Common.PropertyValue result = new GalnoRas.Metadata.Common.PropertyValue(valueMap[key]);
            return result;
        }
        return null;
    }
    
    internal override GalnoRas.Metadata.Common.PropertyValue UninterpretValue(GalnoRas.Metadata.Common.PropertyValue propertyValue)
    {
        System.Collections.Generic.KeyValuePair<string, string> entry = new KeyValuePair<string, string>();
        object[] inputVals = new object[] {
                propertyValue.RawValue};
        object value = inputVals[0];
        // Returns the key of the first entry whose value equals the input. If no entry matches,
        // the method returns null.
        foreach (var curEntry in valueMap)
        {
            entry = curEntry;
            if (!object.Equals(entry.Value, value))
            {
                continue;
            }
            return new GalnoRas.Metadata.Common.PropertyValue(entry.Key);
        }
        return null;
    }
    
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange
    {
        get;
    }
}
