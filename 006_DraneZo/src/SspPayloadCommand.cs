/// <summary>
/// Declares a single integer operand type but refuses every execution: Process always reports a
/// SerializableFault error and returns true.
/// </summary>
[global::System.Serializable]
internal sealed class SspPayloadCommand : global::LargeRuleSet
{
    private bool typesInitialized = false;

    public SspPayloadCommand()
    {
        if (!typesInitialized)
        {
            InitAllowedTypes();
            typesInitialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor does not call InitAllowedTypes, so only the parameterless
    /// constructor sets the integer-only type list.
    /// </summary>
    public SspPayloadCommand(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

    public override global::System.String GetKindName()
    {
        return global::StringDecoder2.GetString(1580221297);
    }

    private void InitAllowedTypes()
    {
        allowedTypes = new global::System.Type[] { typeof(global::IntegerValue6) };
    }

    public override bool Process(global::ExecutionContext context)
    {
        global::ProtocolMessage.SendError(context, new global::SerializableFault());
        return true;
    }
}
