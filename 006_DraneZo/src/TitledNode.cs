/// <summary>
/// Component that casts the current scope's value to ProtocolMessage, appends it to the context and
/// always returns true. A value of another type throws InvalidCastException.
/// </summary>
[System.Serializable]
internal sealed class TitledNode : ConfigurableComponent
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580234939);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append((ProtocolMessage)context.GetCurrentScope().GetValue());
        return true;
    }
}
