/// <summary>
/// Builds a title by wrapping the titles of two INamed parts in looked-up text: a prefix, the first
/// title, a separator, the second title and a suffix. One fixed looked-up string replaces either
/// part when it is null.
/// </summary>
internal sealed class NameSourceNode : INamed
{
    private INamed staticObject;
    private INamed blockType;

    public NameSourceNode(INamed staticObject, INamed blockType)
    {
        this.staticObject = staticObject;
        this.blockType = blockType;
    }

    public string Title()
    {
        return StringTable5.Lookup(-845087321)
            + ((staticObject != null) ? staticObject.Title() : StringTable5.Lookup(-845087164))
            + StringTable5.Lookup(-845087144)
            + ((blockType != null) ? blockType.Title() : StringTable5.Lookup(-845087164))
            + StringTable5.Lookup(-845087124);
    }
}
