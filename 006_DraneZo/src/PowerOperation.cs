/// <summary>
/// Exponentiation built-in that reads a base and an exponent as NumericValue3 from the context. It
/// sends an error for a negative base with a fractional exponent, and otherwise appends Math.Pow of
/// the two as a double.
/// </summary>
[System.Serializable]
internal sealed class PowerOperation : BuiltinObjectList {
    private bool initialized = false;
    public PowerOperation() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }
    public PowerOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580221367);
    }
    private void InitializeTypes() {
        allowedTypes = new System.Type[]{typeof(NumericValue3), typeof(NumericValue3)};
    }
    public override bool Process(ExecutionContext context) {
        NumericValue3 exponent = context.PeekDnh();
        NumericValue3 baseValue = context.PeekDnh();
        // Math.Pow returns NaN for a negative base with a non-integer exponent, so (-8)^0.5 is
        // refused, while (-8)^2 passes this check and gives 64.
        bool invalid = exponent.ToDouble() % 1d != 0d && baseValue.ToDouble() < 0d;
        if (invalid) {
            ProtocolMessage.SendError(context, new NamedTypeInfo2());
        } else {
            double result = System.Math.Pow(baseValue.ToDouble(), exponent.ToDouble());
            context.Append(result);
        }
        return true;
    }
}
