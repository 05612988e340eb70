/// <summary>
/// A matcher with one CalcVisitor child that gathers the value of each accepted visitor into an
/// annotation list.
/// </summary>
internal sealed class AnnotationCollection3 : ParentBase
{
    private AnnotationList annotations;

    public AnnotationCollection3(BufferState state) : base(state, null)
    {
        ByteMatcher[] children = new ParentBase[] { new CalcVisitor(state, this, true, true) };
        SetChildren(children);
        // Both the end and start sequence arrays are empty.
        endSequences = new byte[0][];
        startSequences = new byte[0][];
    }

    public AnnotationList GetAnnotations()
    {
        return annotations;
    }

    public void SetAnnotations(AnnotationList value)
    {
        annotations = value;
    }

    public override void ResetState()
    {
        // A new list is created before the base reset, so values from an earlier run never carry
        // over.
        SetAnnotations(new AnnotationList());
        base.ResetState();
    }

    public override void Accept(object value)
    {
        CalcVisitor visitor = value as CalcVisitor;
        if (visitor != null)
        {
            GetAnnotations().Add(visitor.GetValue());
        }
        base.Accept(value);
    }

    protected override void AdvanceIndex(int count)
    {
        base.AdvanceIndex(count);
    }
}
