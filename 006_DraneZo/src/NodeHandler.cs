/// <summary>
/// Abstract handler whose subclasses implement Apply on an mnr with a flag.
/// </summary>
abstract class NodeHandler
{
    internal abstract void Apply(mnr p0, bool p1);
}
