/// <summary>
/// Supplies a single ttu object through one parameterless getter.
/// </summary>
internal interface IFontProvider2 {
    ttu GetFont();
}
