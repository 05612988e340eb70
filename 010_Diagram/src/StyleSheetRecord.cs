/// <summary>
/// A TextNodeBase fixed to the name "FontNameBase", with 3 and one id.
/// </summary>
internal sealed class StyleSheetRecord
    : TextNodeBase
{
    public StyleSheetRecord()
        : base(3, "FontNameBase", 16599)
    { }
}
