/// <summary>
/// Variable store view exposing a generic item getter that returns object, plus a HasItems test.
/// </summary>
internal interface IObjectCollectionView : IVariableStore, vts
{
    object GetItem<T>();
    bool HasItems();
}
