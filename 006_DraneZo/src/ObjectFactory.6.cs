/// <summary>
/// Requires subclasses to create an object from a prv source and zcr options.
/// </summary>
internal abstract class ObjectFactory
{
	public abstract object Create(prv source, zcr options);
}
