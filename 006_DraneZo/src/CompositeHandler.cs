/// <summary>
/// Represents a table section element in the node tree. It accepts only Delegate2 or
/// VisitableElement children, and it writes its first renderer, the optional secondary one, its
/// children, then its last renderer. Count2 and GetAt walk the children with a StepEnumerator
/// driven backwards by MovePrevious and the shared KindResolver, so both see the same sequence.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Window)]
internal sealed class CompositeHandler : GroupCollection2
{
    private readonly ValueRenderer last;
    private readonly ValueRenderer secondary;
    private readonly ValueRenderer first;
    private CompositeHandler(Exporter exporter, ValueRenderer first, ValueRenderer secondary, ValueRenderer last) : base(exporter)
    {
        this.last = last;
        this.secondary = secondary;
        this.first = first;
    }
    private static readonly KindResolver kindResolver = new KindResolver();
    internal override string GetNodeName()
    {
        return "HTMLTableSectionElement";
    }
    internal static CompositeHandler Create(Exporter exporter, ValueRenderer first, ValueRenderer secondary, ValueRenderer last)
    {
        return new CompositeHandler(exporter, first, secondary, last);
    }
    protected override void ValidateChild(TreeNode18 child)
    {
        if (!(child is Delegate2) && !(child is VisitableElement))
        {
            // Any other child kind throws InvalidOperationException naming the rejected node.
            throw new System.InvalidOperationException(string.Format("HTMLTableSectionElement cannot contain {0} elements.", child.GetNodeName()));
        }
    }
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        // first and last are always written, so they must not be null. secondary is skipped when
        // null, which is the case HasSecondary reports.
        this.first.Write(writer);
        if (this.secondary != null)
        {
            this.secondary.Write(writer);
        }
        this.GetChildren().Write(writer);
        this.last.Write(writer);
    }
    public bool HasSecondary()
    {
        return this.secondary != null;
    }
    public int Count2()
    {
        int c = 0;
        // Counts by stepping until MovePrevious returns null. The using block disposes the
        // enumerator even if a step throws.
        using (StepEnumerator o = new StepEnumerator(this, kindResolver))
        {
            for (; o.MovePrevious() != null; c++)
            {
            }
        }
        return c;
    }
    public Delegate2 GetAt(int i)
    {
        // Returns the i-th item of the same walk Count2 counts, taking i steps. A negative i, or
        // one at or past the count, throws ArgumentOutOfRangeException. A non-Delegate2 item would
        // fail the cast with InvalidCastException.
        if (i < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        using (StepEnumerator o = new StepEnumerator(this, kindResolver))
        {
            TreeNode18 c;
            while ((c = o.MovePrevious()) != null)
            {
                if (i == 0)
                {
                    return (Delegate2)c;
                }
                i--;
            }
        }
        throw new System.ArgumentOutOfRangeException();
    }
    private sealed class KindResolver : ValueProvider
    {
        /// <summary>
        /// Ranks Delegate2 nodes as 1 and every other node as 2 for the enumerator.
        /// </summary>
        public override short GetPriority(TreeNode18 o)
        {
            if (!(o is Delegate2))
            {
                return 2;
            }
            return 1;
        }
    }
}
