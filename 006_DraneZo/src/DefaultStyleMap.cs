using System.Collections.Generic;


/// <summary>
/// Seventeen default entries, all false, zero or empty text. The capacity of 17 matches that count.
/// </summary>
internal sealed class DefaultStyleMap : Dictionary<string, ConformanceLevelBase>
{
    public DefaultStyleMap() : base(17)
    {
        this.Add(StringDecoder2.GetString(1581233757), new SerializableFlag(false));
        this.Add(StringDecoder2.GetString(1581233771), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233780), new SerializableFlag(false));
        this.Add(StringDecoder2.GetString(1581233693), new TextSegment2(string.Empty, true));
        this.Add(StringDecoder2.GetString(1581233683), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233724), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233865), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233883), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233893), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233908), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233794), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233833), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581233845), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581232448), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581232493), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581232507), new IntegerValue6(0));
        this.Add(StringDecoder2.GetString(1581232395), new IntegerValue6(0));
    }

    /// <summary>
    /// Copies from this map into the argument. The argument is cleared first and then filled with
    /// cloned values, so it never shares entries with this map.
    /// </summary>
    public void CopyFrom(DefaultStyleMap target)
    {
        target.Clear();
        foreach (string text in base.Keys)
        {
            ConformanceLevelBase value = base[text];
            target.Add(text, (ConformanceLevelBase)value.CloneMessage());
        }
    }
}
