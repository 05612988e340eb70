/// <summary>
/// Converts uint values to and from strings in a given radix or a default form, and measures
/// character and string widths.
/// </summary>
internal interface IStringEncoder {
    int GetCharWidth(uint code);
    string ToStringRadix(uint value, int radix);
    string ToStringValue(uint value);
    uint ParseRadix(string text, int radix);
    int GetStringWidth(string text);
    uint ParseValue(string text);
}
