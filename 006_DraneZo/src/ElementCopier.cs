/// <summary>
/// Pushes a copy of the current scope's current item onto the context and always reports success.
/// </summary>
[System.Serializable]
internal sealed class ElementCopier : FontSubsetter4
{
    public override string GetKindName() => StringDecoder2.GetString(1581228573);

    public override bool Process(ExecutionContext context) { context.Push((ProtocolMessage)context.GetCurrentScope().CopyCurrent()); return true; }
}
