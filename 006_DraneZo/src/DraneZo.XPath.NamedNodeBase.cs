/// <summary>
/// An abstract node base whose concrete subclasses must each supply a name string.
/// </summary>
internal abstract class NamedNodeBase : NodeBase
{
    internal abstract string GetName();
}
