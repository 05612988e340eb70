/// <summary>
/// List of document objects paired with a single color space.
/// </summary>
internal interface IStyleList
{
    System.Collections.Generic.IList<IDocumentObject> GetItems();
    ColorSpaceKind GetColorSpace();
}
