/// <summary>
/// Supplies its base class with new uby items, each built from egxi[0].
/// </summary>
internal sealed class ItemFactory : ItemFactoryBase
{
    protected override goy CreateItem()
    {
        uby item = new uby(egxi[0]);
        return item;
    }
}
