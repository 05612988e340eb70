/// <summary>
/// Resolves a handler name: ResolveName starts from a fixed string-table default and replaces it
/// with the name passed to the constructor when that name is not null or empty.
/// </summary>
internal sealed class DefaultNameResolver : IHandler2
{
    public DefaultNameResolver(string name, HandlerOptions options)
    {
        requestedName = name;
        this.options = options;
        defaultName = StringTable2.GetString(734852306);
    }

    public override void Attach(HandlerOptions options)
    {
    }

    public override void ResolveName()
    {
        resolvedName = defaultName;
        if (StringHelper.IsNotNullOrEmpty(requestedName))
        {
            resolvedName = requestedName;
        }
    }
}
