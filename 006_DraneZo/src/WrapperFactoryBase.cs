#pragma warning disable 1591
/// <summary>
/// Abstract factory whose subclasses create an async runner for a container element.
/// </summary>
internal abstract class WrapperFactoryBase
{
	internal abstract IAsyncRunner CreateWrapper(ContainerElement element);
}
