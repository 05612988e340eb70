/// <summary>
/// Holds argument nodes for one function and evaluates them together. Insert (and Add, which
/// inserts at the current count) calls ouq on the node, resizes the scratch array when the size
/// from abfh changes, then calls ouo with this group. Remove calls ouo with null only if the count
/// dropped. Evaluation fills the array from each child in order, passes it to the reader looked up
/// by text and count, and negates the result when locked.
/// </summary>
internal sealed class ShapeGroup : TextElement
{
    private der sln = new der(1);
    private double[] slo = new double[1];

    public ShapeGroup(string id, bool ignore) : base(id, ignore)
    {
    }

    public void Add(FunctionArgument crp)
    {
        Insert(crp, sln.abfg());
    }

    public void Insert(FunctionArgument crp, int index)
    {
        ouq(crp);
        int old = sln.abfh();
        sln.abff(crp, index);
        int size = sln.abfh();
        if (old != size)
        {
            slo = new double[size];
        }
        crp.ouo(this);
    }

    public void Remove(FunctionArgument crp)
    {
        int cnt = sln.abfg();
        sln.abfg(crp);

        if (cnt != sln.abfg())
        {
            crp.ouo(null);
        }
    }

    public int ShapeCount()
    {
        return sln.abfg();
    }

    public FunctionArgument ShapeAt(int index)
    {
        return (FunctionArgument)sln.abfi(index);
    }

    public override double __nfedd8bc6c2de5f4b6da2b6cd(EvalContext cim, NamedItemRegistry buf)
    {
        int size = sln.abfg();
        for (int i = 0; i < size; i++)
        {
            slo[i] = ShapeAt(i).__nfedd8bc6c2de5f4b6da2b6cd(cim, buf);
        }
        double ret = buf.GetItem(text, size).ComputeWeightedSum(slo, size);
        if (locked)
            ret = -ret;
        return ret;
    }
}
