/// <summary>
/// Accepts args whose gfnr().eloj() equals AttributeNames.nmo.dirl and whose eloo() is false. On
/// release it forwards gfnr(), cast to fuc&lt;Node3&gt;, through bpdh() together with args.
/// </summary>
internal class DirectoryVisitor : MessageDispatcher
{
    public override bool HandleMessage(
            ActionArgs args)
    {
        if (args.gfnr().eloj() != AttributeNames.nmo.dirl)
        {
            return false;
        }

        return !args.gfnr().eloo();
    }

    public override void HandleRelease(
            ActionArgs args)
    {
        fuc<Node3> node = (fuc<Node3>)args.gfnr();
        __nd5dccb093091b77c1e95b453(args, node.bpdh());
    }
}
