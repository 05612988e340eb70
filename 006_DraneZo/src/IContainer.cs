/// <summary>
/// Collection and value provider that also resolves an object for a type argument T.
/// </summary>
internal interface IContainer : IBaseCollection, IValueProvider2
{
    object Resolve<T>();
}
