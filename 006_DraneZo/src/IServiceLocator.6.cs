/// <summary>
/// Looks up services by type parameter and reports whether the locator is open.
/// </summary>
internal interface IServiceLocator : ICollectionBase, IPropertyAccessor
{
    object GetService<T>();

    bool IsOpen();
}
