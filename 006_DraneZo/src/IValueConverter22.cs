/// <summary>
/// Starts a cancellable task from a resource scope and a page renderer.
/// </summary>
[ElementKind(ApiLevel.Level2)]
internal interface IValueConverter22
{
    ICancellableTask ConvertValue(IResourceScope scope, IPageRenderer2 renderer);
}
