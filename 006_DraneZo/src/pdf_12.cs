/// <summary>
/// Defines three serializable handlers, each naming its kind through a decoded string and acting on
/// an ExecutionContext in Process, which always returns true. The first checks the integer on top
/// of the stack and either appends a payload node or sends an error. The second sends an error when
/// the binding table has no current value. The third applies a fixed page size.
/// </summary>
[System.Serializable]
internal sealed class IndexRuleHandler : SerializableTypeRegistry {
    private bool initialized = false;
    public IndexRuleHandler() {
        // Inside the constructor the flag is still false at this point, so allowedTypes is filled
        // with IntegerValue6 here.
        bool needsInit = !initialized;
        if (needsInit) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public IndexRuleHandler(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580471055);
    }
    private void InitializeAllowedTypes() {
        allowedTypes = new System.Type[]{typeof(IntegerValue6)};
    }
    /// <summary>
    /// Peeks rather than pops, so the value stays on the stack. A negative value sends an error;
    /// otherwise a node carrying the value and the current frame is appended.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        IntegerValue6 value = context.PeekSsp();
        bool isNegative = value.GetIntValue() < 0;
        if (isNegative) {
            ProtocolMessage.SendError(context, new LabelProvider12());
        } else {
            context.Append((ProtocolMessage)new PayloadNode2(value.GetIntValue(), context.GetCurrentFrame()));
        }
        return true;
    }
}
[System.Serializable]
internal sealed class NullRuleHandler : ProviderRegistry4 {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580668665);
    }
    public override bool Process(ExecutionContext context) {
        object current = context.GetBindingTable().GetCurrentValue();
        bool isMissing = current == null;
        if (isMissing) {
            ProtocolMessage.SendError(context, new CoonsPatchDescriptor());
        }
        return true;
    }
}
[System.Serializable]
internal sealed class A4PageSetup : ItemCollection21 {
    /// <summary>
    /// Width 595 and height 842, passed to SetSize on every Process call.
    /// </summary>
    internal readonly System.Drawing.Size PageSize = new System.Drawing.Size(595, 842);
    public A4PageSetup() {
    }
    public A4PageSetup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580233063);
    }
    public override bool Process(ExecutionContext context) {
        SetSize(context, PageSize);
        return true;
    }
}
