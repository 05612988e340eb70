/// <summary>
/// ANDs two operands taken from the execution context. Two flags give the AND of their enabled
/// values, and two integers give their bitwise AND, so 6 and 3 push 2. Any other pairing reports an
/// error, and the method returns true either way.
/// </summary>
[System.Serializable]
internal sealed class TypeListOp : ProcessorSet {

    private bool initialized = false;

    public TypeListOp()
    {
        // The initialized field starts false on every new instance, so the parameterless
        // constructor always fills the allowed types; the serialization constructor does not.
        if (!initialized) {
            InitAllowedTypes();
            initialized = true;
        }
    }

    public TypeListOp(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
    {
    }

    public override string GetKindName() => StringDecoder2.GetString(1580571975);

    private void InitAllowedTypes()
    {
        allowedTypes = new[] {
            typeof(ProtocolMessage),
            typeof(ProtocolMessage)
        };
    }

    public override bool Process(ExecutionContext a)
    {
        if (a.CheckTypes(typeof(SerializableFlag), typeof(SerializableFlag))) {
            var second = a.PeekTmr();
            var first = a.PeekTmr();
            a.Push(first.GetEnabled() & second.GetEnabled());
        }
        else if (a.CheckTypes(typeof(IntegerValue6), typeof(IntegerValue6))) {
            var secondValue = a.PeekSsp();
            var firstValue = a.PeekSsp();
            a.Push(firstValue.GetIntValue() & secondValue.GetIntValue());
        }
        else {
            ProtocolMessage.SendError(a, new NameOnlyHandler());
        }
        return true;
    }
}
