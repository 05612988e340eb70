/// <summary>
/// Produces oet fonts by family name and style with a fallback flag, by style alone, or as a
/// default.
/// </summary>
internal interface IFontFactory
{
    oet CreateFont(string familyName, System.Drawing.FontStyle style, bool fallback);
    oet CreateFont(System.Drawing.FontStyle style);
    oet GetDefaultFont();
}
