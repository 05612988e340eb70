/// <summary>
/// Font descriptor that also reports an integer start and end.
/// </summary>
internal interface IRangeFont : IFontDescriptor2
{
    int GetStart();
    int GetEnd();
}
