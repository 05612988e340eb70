/*
 * A syntax node of kind vsd.ImportSpecifier that keeps a ListSlotStore target beside the efu
 * source given to its base. Resolve hands the target and fytu() to the context's cgmw. WithTarget
 * builds a new node only when either reference differs, otherwise it returns this instance.
 */
using System.Runtime.CompilerServices;

internal sealed class ImportSpecifierNode : wuk
{
    private ListSlotStore target;

    public ImportSpecifierNode(efu source, ListSlotStore target)
        : base(source, vsd.ImportSpecifier)
    {
        SetTarget(target);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ListSlotStore Target()
    {
        return target;
    }

    private void SetTarget(ListSlotStore value)
    {
        target = value;
    }

    internal override atc Resolve(ref glv.glw context)
    {
        return context.cgmw(Target(), fytu());
    }

    protected internal override object Accept(dos visitor)
    {
        return visitor.__n7e06fbb5bad635548fd66aed(this);
    }

    public ImportSpecifierNode WithTarget(ListSlotStore target, efu source)
    {
        // Compares by reference, so an equal but distinct target still yields a new node.
        if ((object)target != Target() || (object)source != fytu())
        {
            return new ImportSpecifierNode(source, target);
        }

        return this;
    }
}
