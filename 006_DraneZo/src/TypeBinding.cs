/*
 * An operator with kind name "v" whose allowed operand type is NumericValue3. Process takes the
 * NumericValue3 from the execution context, pushes its double value onto the current scope and
 * always returns true.
 */
using System;

[Serializable]
internal sealed class TypeBinding : OperatorSet
{
    private bool initialized;

    public override string GetKindName()
    {
        return "v";
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[1] { typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext A_0)
    {
        NumericValue3 numericValue = A_0.PeekDnh();
        A_0.GetCurrentScope().Push(numericValue.ToDouble());
        return true;
    }

    public TypeBinding()
    {
        // The parameterless constructor fills in allowedTypes; the serialization constructor below
        // sets neither field.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypeBinding(System.Runtime.Serialization.SerializationInfo A_0, System.Runtime.Serialization.StreamingContext A_1)
    {
    }
}
