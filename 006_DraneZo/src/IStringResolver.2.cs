/// <summary>
/// Two operations, Resolve and ResolveAll, that take the same name, value and IPageItem.
/// </summary>
internal interface IStringResolver
{
    void Resolve(string name, string value, IPageItem item);

    void ResolveAll(string name, string value, IPageItem item);
}
