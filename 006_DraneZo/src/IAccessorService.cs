/// <summary>
/// Extends IAsyncRenderer with a batch lookup from ElementQuery list to Element4 list and typed
/// values by string key.
/// </summary>
internal interface IAccessorService : IAsyncRenderer
{
    System.Collections.Generic.List<Element4> GetItems(System.Collections.Generic.List<ElementQuery> p0);

    TValue GetValue<TValue>(string p0) where TValue : AccessorValue;
}
