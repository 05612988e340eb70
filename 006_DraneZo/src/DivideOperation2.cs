/// <summary>
/// Integer division built-in that reads two IntegerValue6 operands from the execution context. It
/// reports an error through ProtocolMessage when the divisor is zero, and otherwise pushes the
/// quotient back.
/// </summary>
[System.Serializable]
internal sealed class DivideOperation2 : BuiltinObjectList {
    private bool initialized = false;
    public DivideOperation2() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }
    public DivideOperation2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580222685);
    }
    private void InitializeTypes() {
        allowedTypes = new System.Type[]{typeof(IntegerValue6), typeof(IntegerValue6)};
    }
    public override bool Process(ExecutionContext context) {
        IntegerValue6 divisor = context.PeekSsp();
        IntegerValue6 dividend = context.PeekSsp();
        // This is checked first because an int division by zero throws DivideByZeroException.
        if (divisor.GetIntValue() == 0) {
            ProtocolMessage.SendError(context, new NamedTypeInfo2());
        } else {
            // C# integer division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3.
            int result = dividend.GetIntValue() / divisor.GetIntValue();
            context.PushFloat(result);
        }
        return true;
    }
}
