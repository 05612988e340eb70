/// <summary>
/// For a reference type T, holds an nlc slot and a fie item, each with a get and set pair.
/// </summary>
internal interface IItemOwner<T> : mxs<T> where T : class
{
    nlc<T> GetSlot();

    void SetSlot(nlc<T> slot);

    fie<T> GetItem();

    void SetItem(fie<T> item);
}
