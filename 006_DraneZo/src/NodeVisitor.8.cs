/// <summary>
/// Abstract base extending nir; because Apply is internal abstract, only subclasses in the same
/// assembly can override it.
/// </summary>
internal abstract class NodeVisitor : nir
{
    internal abstract void Apply(umk node);
}
