/*
 * Wraps one TextStyle in a node created with BrushHandle.ChainExpression; Apply hands the wrapped
 * style, cast to EffectSet, to the value's gtal, and WithInner returns a new wrapper instead of
 * changing this one.
 */
using System.Runtime.CompilerServices;
internal sealed class ChainWrapper : TextStyle
{
    private TextStyle inner;
    public ChainWrapper(TextStyle inner) : base(BrushHandle.ChainExpression)
    {

        this.SetInner(inner);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal TextStyle Inner()
    {
        return this.inner;
    }
    private void SetInner(TextStyle value)
    {
        this.inner = value;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ChainWrapper Create(TextStyle value)
    {
        ChainWrapper wrapper = new ChainWrapper(value);
        return wrapper;
    }
    internal override EffectSet Apply(ref TransformValue.abhh value)
    {
        EffectSet result = value.gtal((EffectSet)this.Inner());
        return result;
    }
    protected internal override object Accept(cop visitor)
    {
        object result = visitor.__ndffa549bc896960fd6c0b750(this);
        return result;
    }
    public ChainWrapper WithInner(TextStyle value)
    {
        // Uses TextStyle's != operator; passing the current inner returns this, so callers can
        // test for no change by identity.
        if (value != this.Inner())
        {
            return Create(value);
        }
        return this;
    }
}
