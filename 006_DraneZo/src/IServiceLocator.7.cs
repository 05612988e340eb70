/// <summary>
/// Generic service lookup with a readiness check and a default object.
/// </summary>
internal interface IServiceLocator : IValueReader, axh
{
    object GetService<T>();
    bool IsReady();
    object GetDefault();
}
