/// <summary>
/// Abstract collection base that owns one ItemList created with the object. GetItems hands the same
/// list instance to every caller, so changes made through it are shared.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Exposed)]
internal abstract class ItemCollectionBase : CollectionBase
{
    private readonly ItemList<IItem> items=new ItemList<IItem>();
    protected ItemCollectionBase(IDocumentContext context):base(context)
    {
    }
    public ItemList<IItem> GetItems()
    {
        return items;
    }
}
