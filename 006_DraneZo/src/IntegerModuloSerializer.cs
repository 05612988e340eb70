/*
 * Computes an integer remainder. Process reads two IntegerValue6 values, the first one read being
 * the divisor, reports a NamedTypeInfo2 error on a zero divisor and otherwise pushes dividend %
 * divisor.
 */
using System;

[Serializable]
internal sealed class IntegerModuloSerializer : BuiltinObjectList {

    bool initialized = false;


    public IntegerModuloSerializer() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public IntegerModuloSerializer(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) {
    }

    public override String GetKindName() {
        return StringDecoder2.GetString(1580385072);
    }

    void InitializeTypes() {
        this.allowedTypes = new Type[] { typeof(IntegerValue6), typeof(IntegerValue6) };
    }

    public override bool Process(ExecutionContext context) {
        IntegerValue6 divisor = context.PeekSsp();
        IntegerValue6 dividend = context.PeekSsp();

        // Checking for zero first keeps the % below from throwing DivideByZeroException.
        if (divisor.GetIntValue() == 0) {
            ProtocolMessage.SendError(context, new NamedTypeInfo2());
        } else {
            // The C# remainder takes the dividend's sign: -7 % 3 gives -1, and 7 % -3 gives 1.
            int remainder = dividend.GetIntValue() % divisor.GetIntValue();
            context.PushFloat(remainder);
        }

        return true;
    }

}
