/// <summary>
/// Binds a content provider to its metadata provider.
/// </summary>
internal sealed class ParameterBinding : IDocumentHost3
{
    private readonly ContentProvider content;

    /// <summary>
    /// Stays null when the one-argument constructor is used.
    /// </summary>
    private readonly IMetadataProvider metadata;

    internal ParameterBinding(ContentProvider content)
    {
        this.content = content;
    }

    internal ParameterBinding(ContentProvider content, IMetadataProvider metadata)
    {
        this.content = content;
        this.metadata = metadata;
    }

    internal ParameterBinding(ContentProvider content, string name, ContentContext2 context)
    {
        this.content = content;
        // Derives the metadata from the content's dzzf() value together with the given context and
        // name.
        metadata = ResultFactory.feqk(content.dzzf(), context, name);
    }

    public bool IsEnabled()
    {
        // Without metadata the binding counts as enabled; otherwise the metadata's IsValid
        // decides.
        if (metadata == null)
        {
            return true;
        }

        return metadata.IsValid();
    }

    public IXmlNameInfo GetContext()
    {
        // Returns the same content object passed in, typed as IXmlNameInfo.
        return content;
    }

    public IMetadataProvider GetSettings()
    {
        return metadata;
    }
}
