/// <summary>
/// Abstract ResourceBase subclass that requires derived classes to supply GetName.
/// </summary>
internal abstract class NamedElement : ResourceBase
{
    internal abstract string GetName();

}
