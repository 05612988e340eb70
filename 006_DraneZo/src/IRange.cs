/// <summary>
/// Font descriptor carrying the integer start and end bounds of a range.
/// </summary>
internal interface IRange : IFontDescriptor
{
    int GetStart();

    int GetEnd();
}
