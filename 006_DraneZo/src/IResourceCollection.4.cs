/// <summary>
/// Stores resources in a uza list. Resources are added as IDrawingContext2, fetched or removed by
/// IContainer key, and read by index, with GetResourceTotal giving the count.
/// </summary>
internal interface IResourceCollection {
    uza GetResourceList();
    void AddResource(IDrawingContext2 resource);
    string GetResourceName();
    aaif GetResourceByKey(IContainer key);
    void RemoveResource(IContainer key);
    int GetResourceTotal();
    LayoutContext GetResourceAt(int index);
}
