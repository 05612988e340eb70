/// <summary>
/// Injectable, configurable resolver: Resolve returns an object for a generic type, alongside
/// IsSatisfied and GetInstance.
/// </summary>
internal interface IInstanceResolver : IInjectable, IConfigurable2
{
    object Resolve<T>();
    bool IsSatisfied();
    object GetInstance();
}
