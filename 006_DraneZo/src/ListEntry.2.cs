/// <summary>
/// Provider entry whose CreateNew returns a fresh ListEntry and whose display name is a fixed
/// string-table label. It lists two dependencies, taken from ItemCatalog.cawa and
/// ItemRegistry.bwjr.
/// </summary>
internal sealed class ListEntry : ExtendedNodeBase
{
    internal override IProviderInstance CreateNew()
    {
        return new ListEntry();
    }

    internal static string GetExtendedLabel()
    {
        return StringTable.bjbg(391830327);
    }

    internal override string GetDisplayName()
    {
        return GetExtendedLabel();
    }

    internal override string[] GetDependencies()
    {
        return new[]
               {
                   ItemCatalog.cawa(),
                   ItemRegistry.bwjr()
               };
    }
}
