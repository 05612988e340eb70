/*
 * Maps integer codes to labels taken from the string table, and converts two-element integer
 * arrays to and from such labels. Three classes each hold a static dictionary from a code to its
 * label. ArrayValueInterpreter fills its own dictionary in its constructor, keyed by packing each
 * pair into one number. InterpretValue turns an array into its label, and UninterpretValue
 * searches the labels to rebuild the array.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal sealed class LargeCodeLabels : EnumValueInterpreter<int>
{
    /// <summary>
    /// The keys run 1 to 15 but skip 8.
    /// </summary>
    private static readonly Dictionary<int, String> Labels = new Dictionary<int, String>()
    {
        { 1, StringTable.GetTagName(-510322377) },
        { 2, StringTable.GetTagName(-510322372) },
        { 3, StringTable.GetTagName(-510322418) },
        { 4, StringTable.GetTagName(-510322408) },
        { 5, StringTable.GetTagName(-510322458) },
        { 6, StringTable.GetTagName(-510322437) },
        { 7, StringTable.GetTagName(-510322495) },
        { 9, StringTable.GetTagName(-510322478) },
        { 10, StringTable.GetTagName(-510322472) },
        { 11, StringTable.GetTagName(-510322522) },
        { 12, StringTable.GetTagName(-510322512) },
        { 13, StringTable.GetTagName(-510322498) },
        { 14, StringTable.GetTagName(-510322545) },
        { 15, StringTable.GetTagName(-510322539) }
    };
}

internal sealed class SmallCodeLabels : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, String> Labels = new Dictionary<int, String>()
    {
        { 0, StringTable.GetTagName(-510332532) },
        { 1, StringTable.GetTagName(-510332570) },
        { 2, StringTable.GetTagName(-510332551) },
        { 3, StringTable.GetTagName(-510332592) },
    };
}

internal sealed class LevelLabels2 : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, String> Labels = new Dictionary<int, String>()
    {
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510310112) },
        { 2, StringTable.GetTagName(-510342047) }
    };
}

internal sealed class ArrayValueInterpreter : ValueInterpreter, IEnumValueInterpreter
{
    private readonly Dictionary<int, String> labels = new Dictionary<int, String>();

    internal ArrayValueInterpreter()
    {
        // Each pair is stored under its packed key, so {2,4} becomes 24. Dictionary.Add throws on
        // a repeated key, so a second pair that packs to the same number would make the
        // constructor fail.
        AddLabel(new int[] { 1, 1, }, StringTable.GetTagName(-510362779));
        AddLabel(new int[] { 1, 2, }, StringTable.GetTagName(-510362764));
        AddLabel(new int[] { 1, 4, }, StringTable.GetTagName(-510362805));
        AddLabel(new int[] { 2, 1, }, StringTable.GetTagName(-510362790));
        AddLabel(new int[] { 2, 2, }, StringTable.GetTagName(-510362839));
        AddLabel(new int[] { 2, 4, }, StringTable.GetTagName(-510362824));
        AddLabel(new int[] { 4, 1, }, StringTable.GetTagName(-510362865));
        AddLabel(new int[] { 4, 2, }, StringTable.GetTagName(-510362850));
    }

    public override MetadataPropertyType InterpretedValueType => MetadataPropertyType.String;

    internal override PropertyValue InterpretValue(PropertyValue v)
    {
        var parts = v.ToArray<int>();
        if (parts == null) { return null; }

        // Limiting each part to 1 through 9 keeps it to one digit, so packing into tens and units
        // can be reversed. Without this check, {1,12} would pack to 22 and read as {2,2}.
        if (parts.Length == 2 && parts[0] <= 9 && parts[1] <= 9 && parts[0] >= 1 && parts[1] >= 1)
        {
            var i = ToKey(parts);
            if (labels.ContainsKey(i))
            {
                return new PropertyValue(labels[i]);
            }
        }
        // Reached for wrong lengths, out-of-range parts or pairs with no label.
        return null;
    }

    internal override PropertyValue UninterpretValue(PropertyValue v)
    {
        String x = null;
        // A raw value that is not a string becomes null through the as cast and gives a null
        // result.
        var s = v.RawValue as String;
        x = s;
        if (x != null)
        {
            // A linear search of values; the first entry whose label matches, in enumeration
            // order, is returned.
            foreach (var pair in labels)
            {
                if (x == pair.Value)
                {
                    return new PropertyValue(ToParts(pair.Key));
                }
            }
        }
        return null;
    }

    private int ToKey(int[] p)
    {
        // For example, {4,2} gives 4 * 10 + 2 = 42.
        return p[0] * 10 + p[1];
    }

    private int[] ToParts(int p)
    {
        var r = new int[2];
        // 42 splits into 42 / 10 = 4 and 42 % 10 = 2, giving {4,2}.
        r[0] = p / 10;
        r[1] = p % 10;
        return r;
    }

    private void AddLabel(int[] p, String v)
    {
        labels.Add(ToKey(p), v);
    }
}
