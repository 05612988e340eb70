/// <summary>
/// Node whose identifier text is a decimal number with two leading characters and one trailing
/// character around it. ParseId strips those characters, stores the parsed int and returns it; for
/// example, "ab12c" gives 12, and non-digit content makes int.Parse throw. ToString substitutes the
/// number into an indented template and appends the next node's ToString result.
/// </summary>
internal sealed class PrefixedIdNode : NodeBase
{
    private int numericId;
    public override string Prefix
    {
        get
        {
            return StringTable.Get(-1036164202);
        }
    }
    public int GetNumericId()
    {
        return numericId;
    }
    public void SetNumericId(int value)
    {
        numericId=value;
    }
    public override int ParseId(string text)
    {
        numericId=int.Parse(text.Substring(2,text.Length-1-2));
        return numericId;
    }
    public override void Visit(IGraphicsState state)
    {
    }
    public override string ToString()
    {
        string a=NodeFormat.Indent+StringTable.Get(-1036164192).Replace(StringTable.Get(-1036708288),this.numericId.ToString());
        if(this.GetNext()!=null)
        {
            a+=this.GetNext().ToString();
        }
        return a;
    }
}
