/// <summary>
/// Ties a labelled node to a bxw target. The constructor reads fche with "as string", so a
/// non-string gives a null label, and passes the label to a when a is not null. Setting a target
/// registers this node with the target's eqc through bkfs when that eqc is non-null, and Unregister
/// removes it through bkft. Release saves two target flags and then clears target. Unregister must
/// run before Release, or it finds no target and does nothing. Release on a null target throws.
/// Prepare turns a dxqp of -1000 into 0 and returns 1.
/// </summary>
sealed class ResourceNode2 : ffj
{
    private bxw target;
    private bool savedFirstFlag;
    private bool savedSecondFlag;
    private string label = string.Empty;
    public ResourceNode2(ExecutionContext a, cxx b, string c)
        : base(a, b, c)
    {
        string value = fche[StringTable.aeqn(-566559977)] as string;
        label = value;
        if (a != null)
        {
            a.__n8658d6d3fcbf950db408ef77(label);
        }
    }
    public string GetLabel()
    {
        return label;
    }
    public override string GetKindName()
    {
        return StringTable.aeqn(-566588276);
    }
    public bxw GetTarget()
    {
        return target;
    }
    public override bool IsSupported()
    {
        return true;
    }
    public void Reset()
    {
        base.__n313822707e6ed31a1abbe28d();
    }
    public override void Attach()
    {
        fcht(this);
    }
    public override void __nfee8e964e77274511907990a(bxw fchp)
    {
        this.fchp = fchp;
    }
    public override void __ndaec3639997812c873b79226(bxw target)
    {
        this.target = target;
        if (target.__n026f9ebfc76e116c7a707f28() != null)
        {
            target.__n026f9ebfc76e116c7a707f28().bkfs(this);
        }
    }
    public int Prepare(bxw fchp)
    {
        if (dxqp == -1000)
        {
            dxqp = 0;
        }
        return 1;
    }
    public void Release()
    {
        savedFirstFlag = target.__nf10270279b0983d92b524984();
        savedSecondFlag = target.__n2216f0ddfe00c66ccb8c1283();
        target = null;
    }
    public void Unregister()
    {
        if (target != null)
        {
            eqc a_1 = target.__n026f9ebfc76e116c7a707f28();
            if (a_1 != null)
            {
                a_1.bkft(this);
            }
        }
    }
}
