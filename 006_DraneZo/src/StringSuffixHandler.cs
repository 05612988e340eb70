/// <summary>
/// Pushes the current scope's name plus a fixed suffix as a string literal. When the scope has no
/// name, it pushes a marker node instead.
/// </summary>
[global::System.Serializable]
internal sealed class StringSuffixHandler : global::ConfigurableComponent
{
    public override global::System.String GetKindName()
    {
        return global::StringDecoder2.GetString(1580236351);
    }

    public override bool Process(global::ExecutionContext context)
    {
        string name = context.GetCurrentScope().GetName();
        if (name == null)
        {
            context.Push(new global::MarkerNode2());
        }
        else
        {
            context.Push(new global::StringLiteral(name + global::StringDecoder2.GetString(1580236483)));
        }
        return true;
    }
}
