/// <summary>
/// Combines collection and property access with typed value, readiness and text queries.
/// </summary>
internal interface IContentHolder4 : ICollectionBase, IPropertyAccessor
{
    object GetValueAs<T>();
    bool IsReady();
    string GetText();
}
