/// <summary>
/// Copies a source map's entries and resource type, then gives each stream with a name the next
/// consecutive index. GetResourceType always reports Mapped.
/// </summary>
internal sealed class ResourceMapper : BaseMap
{
    internal readonly ImageFormat2 resourceType;
    public ResourceMapper(BaseMap source, IMutableNodeList streams)
        : base(source)
    {
        resourceType = source.GetResourceType();
        CopyEntries(source);
        if (streams != null)
        {
            int index = 0;

            for (int i = 0; i < streams.GetCount(); i++)
            {
                IStreamObject stream = streams[i];
                if (stream.HasSm())
                {
                    // A start index restarts numbering: after start 10, the next two named streams
                    // map to 10 and 11.
                    index = stream.GetSm().GetStartIndex();
                }
                if (stream.HasYuv())
                {
                    string name = stream.GetYuv().GetName();
                    MapName(index, name);
                    index++;
                }
            }
        }
    }

    internal override ImageFormat2 GetResourceType()
    {
        return ImageFormat2.Mapped;
    }
}
