/// <summary>
/// COM-visible node with a type, a settable disabled flag, an owning content item, a title and a
/// media string collection, plus Clone and a path lookup.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface INode2
{
    string Type { get; }
    bool Disabled { get; set; }
    ContentItem OwnerNode { get; }
    INode2 Clone();
    string GetPath();
    string Title { get; }
    IStringCollection Media { get; }
}
