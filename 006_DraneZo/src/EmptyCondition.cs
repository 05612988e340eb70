/// <summary>
/// Suspends the context, then appends a new text token, and always returns true.
/// </summary>
[System.Serializable]
internal sealed class EmptyCondition : SerializableTypeRegistry
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580709942);
    }

    public override bool Process(ExecutionContext context)
    {
        context.BeginSuspend();
        context.Append(new TextToken2());
        return true;
    }
}
