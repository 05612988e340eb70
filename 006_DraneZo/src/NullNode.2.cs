/// <summary>
/// Fixed-label ValueBase3 node: IndexOf returns 0 for any code, and Accept dispatches to the
/// consumer's VisitNull.
/// </summary>
internal sealed class NullNode : ValueBase3
{
    public override string Label()
    {
        return "Standard 14 fonts";
    }

    public override int IndexOf(string characterCode)
    {
        return 0;
    }

    public override void Accept(RenderContext2 consumer)
    {
        consumer.VisitNull();
    }

    public override string ToString()
    {
        return ValueBase3.Prefix + "Standard 14 fonts";
    }
}
