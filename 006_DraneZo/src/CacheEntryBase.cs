/// <summary>
/// Base for named entries that derives source info from the value once, at construction, for
/// subclasses to read.
/// </summary>
internal abstract class CacheEntryBase : NamedTypeBase
{
    private SourceInfo sourceInfo;

    protected CacheEntryBase(string name, CssValue value)
        : base(name, value)
    {
        sourceInfo = InfoFactory.fobq(value);
    }

    protected SourceInfo GetSourceInfo()
    {
        return sourceInfo;
    }
}
