internal partial class ElementHandler2 : NotifierBase
{
    /// <summary>
    /// Accepts only contexts with the Token01 layout that are not spanning.
    /// </summary>
    public override bool Accept(StreamContext context)
    {
        if (!(context.GetContext().GetLayout() == Config2.Tokens.Token01))
        {
            return false;
        }
        return !context.GetContext().IsSpanning();
    }

    public override void Process(StreamContext context)
    {
        // Relies on Accept having passed; any other context type makes this cast throw.
        ValueHolder20<Node4> holder = (ValueHolder20<Node4>)(object)context.GetContext();
        Process(context, holder.GetValue());
    }
}
