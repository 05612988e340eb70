/// <summary>
/// Abstract base whose subclasses must override one method that creates an IRenderer3 from an
/// Element6.
/// </summary>
internal abstract class ResourceFactory5

{

	internal abstract IRenderer3 CreateResource(Element6 element);
}
