/// <summary>
/// Carries the compact and strict switches, an image source and an optional id, all given at
/// construction, with a read-only accessor for each; parent is never set here, so Parent returns
/// null unless a derived class assigns it.
/// </summary>
internal class ContentOptions: IPaintEventArgs
{
    private bool compact;

    private bool strict;

    private IImageProcessor source;

    // ReSharper disable once InconsistentNaming
    protected INamedValueMap parent;

    private int? id;

    /// <summary>
    /// Id defaults to null when the caller leaves it out.
    /// </summary>
    public ContentOptions(bool compact, bool strict, IImageProcessor source, int? id = null)
    {
        this.strict = strict;
        this.compact = compact;
        this.source = source;
        this.id = id;
    }

    public bool IsCompact()
    {
        var self = this;

        return self.compact;
    }

    public bool IsStrict()
    {
        var self = this;

        return self.strict;
    }

    public IImageProcessor GetSource()
    {
        var self = this;

        return self.source;
    }

    public INamedValueMap Parent()
    {
        var self = this;

        return self.parent;
    }

    public int? GetId()
    {
        var self = this;

        return self.id;
    }
}
