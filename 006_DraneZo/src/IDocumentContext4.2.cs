/// <summary>
/// Six parameterless getters and no setters; IsVisible is the only one that returns a bool.
/// </summary>
internal interface IDocumentContext4
{
    PageInfo2 GetFontState();
    AccessorKind GetColorSpace();
    SourceNode GetImageSource();
    bool IsVisible();
    ItemType GetItemType();
    ResolveArguments GetMatrixState();
}
