/*
 * Builds a string-keyed table of 34 default settings. Each key is paired with a freshly created
 * value of one of three kinds: SerializableFlag, IntegerValue6 or TextSegment2. Keys come from
 * StringDecoder2, and values start at false, true, zero or the empty string, some with an extra
 * numeric argument. Every construction creates new value instances, so changing a value held by
 * one table does not affect another table.
 */
using System.Collections.Generic;

#nullable disable

internal sealed class CommandTable : Dictionary<string, ConformanceLevelBase>
{
    /// <summary>
    /// The capacity 34 equals the number of entries added below, so the dictionary does not grow
    /// during construction. Entries added later still work but may cause a resize.
    /// </summary>
    public CommandTable()
        : base(34)
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so the constructor fails if
        // two identifiers decode to the same string. The default comparer treats keys
        // case-sensitively.
        Add(StringDecoder2.GetString(1581230875), (ConformanceLevelBase)new SerializableFlag(false, 2));
        Add(StringDecoder2.GetString(1581230891), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581230907), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581231046), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581231059), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581231100), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581230986), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581230992), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581231033), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581230661), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581230702), (ConformanceLevelBase)new IntegerValue6(0, 2));
        // The only flag that starts as true, and it is built without the second argument that the
        // other flag receives.
        Add(StringDecoder2.GetString(1581230714), (ConformanceLevelBase)new SerializableFlag(true));
        Add(StringDecoder2.GetString(1581230592), (ConformanceLevelBase)new TextSegment2(string.Empty, true));
        Add(StringDecoder2.GetString(1581230638), (ConformanceLevelBase)new TextSegment2(string.Empty, true));
        Add(StringDecoder2.GetString(1581230641), (ConformanceLevelBase)new TextSegment2(string.Empty, true));
        Add(StringDecoder2.GetString(1581230804), (ConformanceLevelBase)new TextSegment2(string.Empty, 2, true));
        // From here through the next ten entries, the integers use the single-argument
        // constructor, unlike the two-argument ones above.
        Add(StringDecoder2.GetString(1581230820), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581230730), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581230737), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581230754), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233487), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233498), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233504), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233422), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233431), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233443), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233604), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233616), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581233632), (ConformanceLevelBase)new TextSegment2(string.Empty, true));
        Add(StringDecoder2.GetString(1581233650), (ConformanceLevelBase)new TextSegment2(string.Empty, 2, true));
        Add(StringDecoder2.GetString(1580678251), (ConformanceLevelBase)new IntegerValue6(0, 2));
        Add(StringDecoder2.GetString(1581233565), (ConformanceLevelBase)new TextSegment2(string.Empty, 3, true));
        Add(StringDecoder2.GetString(1581233578), (ConformanceLevelBase)new IntegerValue6(0));
        Add(StringDecoder2.GetString(1581233588), (ConformanceLevelBase)new TextSegment2(string.Empty, 2, true));
    }
}
