/// <summary>
/// Rule that writes one of two fixed texts through the context's environment, chosen by whether the
/// context's max level exceeds 1, and returns false. It reports itself as a leaf with flag value
/// 2048.
/// </summary>
sealed class SelectionCommandHandler : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 context)
    {
        if ((int)context.GetMaxLevel() > 1)
        {
            context.GetEnvironment().WriteText(context, StringDecoder2.GetString(1580694417));
        }
        else
        {
            context.GetEnvironment().WriteText(context, StringDecoder2.GetString(1580264540));
        }
        return false;
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsLeaf()
    {
        return true;
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return (NodeFlags)2048;
    }
}
