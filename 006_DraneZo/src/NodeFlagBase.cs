/// <summary>
/// Base for per-node flag calculators, with a shared Default that returns 1 for every node. It also
/// holds a static map from node type to a single bit.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd(oad.eitb)]
internal abstract class NodeFlagBase : StyleBase, bkn
{
    internal static readonly NodeFlagBase Default = new NodeFlagBase.DefaultImpl();

    /// <summary>
    /// Each listed type gets its own power of two, so flags can be OR-ed into one mask: gico with
    /// gigl gives 512|1 = 513. giej and any unlisted type both give 0.
    /// </summary>
    internal static long GetNodeFlag(
        ChildNode a)
    {
        switch (a.NodeType)
        {
            case gre.gico:
                return 512L;
            case gre.giha:
                return 1024L;
            case gre.gilo:
                return 2048L;
            case gre.gigl:
                return 1L;
            case gre.giej:
                return 0L;
            case gre.giec:
                return 4L;
            case gre.gimm:
                return 8L;
            case gre.gibi:
                return 16L;
            case gre.gibm:
                return 32L;
            case gre.giku:
                return 64L;
            case gre.gign:
                return 128L;
            case gre.gjbq:
                return 256L;
            default:
                return 0L;
        }
    }

    public abstract short ComputeFlag(
        ChildNode a);

    public override System.Type GetInterfaceType()
    {
        return typeof(bkn);
    }

    private sealed class DefaultImpl : NodeFlagBase
    {
        public override short ComputeFlag(
            ChildNode a)
        {
            return 1;
        }
    }
}
