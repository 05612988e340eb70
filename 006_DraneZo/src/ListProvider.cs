/// <summary>
/// Abstract source of an mgx of ISignable items.
/// </summary>
internal abstract class ListProvider
{
    internal abstract mgx<ISignable> GetItems();
}
