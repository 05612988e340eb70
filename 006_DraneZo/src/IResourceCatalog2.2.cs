/// <summary>
/// Catalog returning serializable data, either all of it or by string, plus a child for each item.
/// </summary>
internal interface IResourceCatalog2
{
    IStarterElement GetTextLine();

    ISerializable[] GetData();
    ISerializable[] GetData(string buf_size_arr);

    IRetryEvent GetChild(ISerializable input);
}
