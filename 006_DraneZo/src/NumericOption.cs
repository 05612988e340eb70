/// <summary>
/// Holds an optional integer, with int.MinValue meaning unset, and renders it after a prefix and a
/// fixed separator; an unset value prints a fixed placeholder instead.
/// </summary>
internal abstract class NumericOption : Descriptor3
{
    protected int NumericValue = int.MinValue;

    protected NumericOption()
    {
    }

    /// <summary>
    /// Returns this instance so that calls can be chained.
    /// </summary>
    public Descriptor3 WithValue(int value)
    {
        NumericValue = value;
        return this;
    }

    public override string ToString()
    {
        string prefix = __n5f32284c5334f5431cace026();
        string separator = StringDecoder2.GetString(1580706615);
        string valueText = ((NumericValue != int.MinValue) ? BoxedDefaults.FormatCode(NumericValue) : StringDecoder2.GetString(1580244394));
        return prefix + separator + valueText;
    }

    /// <summary>
    /// Adds offset to a set value before formatting; an unset value ignores the offset.
    /// </summary>
    public override string Format(int offset)
    {
        string prefix = __n5f32284c5334f5431cace026();
        string separator = StringDecoder2.GetString(1580706615);
        string valueText = ((NumericValue != int.MinValue) ? BoxedDefaults.FormatCode(offset + NumericValue) : StringDecoder2.GetString(1580244394));
        return prefix + separator + valueText;
    }
}
