/// <summary>
/// Five vertical alignments; Automatic is zero and so the default.
/// </summary>
internal enum VerticalTextAlignment
{
    Automatic,
    Top,
    Center,
    Baseline,
    Bottom,
}
