/// <summary>
/// Byte matcher built from a buffer state whose bytes are passed to the base constructor. A state
/// without bytes is rejected after that call. Any failure in Match is rethrown as a
/// ComponentException that names the concrete type and keeps the original exception as its inner
/// exception.
/// </summary>
internal abstract class ParentBase : ByteMatcher
{
    private BufferState state;

    protected ParentBase(BufferState bVisitor, ParentBase bEnclosure)
        : base(bEnclosure, bVisitor.GetBytes())
    {
        state = bVisitor;
        if (bVisitor.GetBytes() == null)
            throw new ComponentException(System.String.Format(StringDecoder2.GetString(1580471078), GetType().Name));
    }

    public BufferState GetDescriptor() => state;

    public override void Match(int p, out int af)
    {
        try
        {
            base.Match(p, out af);
            return;
        }
        catch (System.Exception ex)
        {
            throw new ComponentException(System.String.Format(StringDecoder2.GetString(1580471292), GetType().Name + new NullTextSource().GetText(this)), ex);
        }
    }
}
