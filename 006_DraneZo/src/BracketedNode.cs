/// <summary>
/// Node that, when run, hands the vector to MarkStartEmpty if frix() yields an ITagBinder, is
/// always enabled, and prints its base text inside square brackets.
/// </summary>
internal sealed class BracketedNode : Removable
{
    public override void Execute(IntVector3 vector)
    {
        ITagBinder formGroup = frix() as ITagBinder;
        if (formGroup != null)
            formGroup.MarkStartEmpty(gbku(), vector);
    }

    public override bool IsEnabled()
    { return true; }

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
        sb.Append(base.ToString());
        sb.Append(']');
        return sb.ToString();
    }
}
