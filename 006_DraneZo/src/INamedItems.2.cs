/// <summary>
/// String-indexed object store that also returns nfy, ncf, BitmapScaler, wpd and kiu views of its
/// items.
/// </summary>
interface INamedItems
{
    object this[string name] { get; set; }

    nfy GetItemList();

    void AddItem(nfy item);

    ncf GetItemNames();

    BitmapScaler GetItemValues();

    wpd GetItemIndex();

    void RemoveItem(wpd item);

    kiu GetItemTable();
}
