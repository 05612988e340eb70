namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists character kinds for horizontal combining, Numeric at 0 through Alphanumeric at 4.
    /// </summary>
    internal enum TextCombineHorizontalType
    {
        Numeric,
        Digits,
        Alpha,
        Latin,
        Alphanumeric,
    }
}
