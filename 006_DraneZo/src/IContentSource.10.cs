/// <summary>
/// Injectable, configurable source that resolves an object per type parameter and reports
/// readiness.
/// </summary>
internal interface IContentSource : IInjectable, IConfigurable2
{
    object Resolve<T>();
    bool IsReady();
}
