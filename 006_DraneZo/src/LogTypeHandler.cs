/*
 * Natural-logarithm operator that reads a NumericValue3 operand with PeekDnh. It reports a
 * LabelProvider12 error through ProtocolMessage.SendError when the value is zero or negative, and
 * otherwise passes Math.Log of the value to context.__n72e6ed4ee229fc2652542484. It reports itself
 * as handled in both cases.
 */
using System;
using System.Text;

[System.Serializable]
internal sealed class LogTypeHandler : BuiltinObjectList
{
    private bool initialized = false;

    public LogTypeHandler()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor does not call InitializeAllowedTypes.
    /// </summary>
    public LogTypeHandler(System.Runtime.Serialization.SerializationInfo
            info,
        System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580631209);
    }

    private void InitializeAllowedTypes()
    {
        base.allowedTypes = new System.Type[]
        {
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        NumericValue3 operand = context.PeekDnh();
        // Zero is rejected along with negatives, because Math.Log(0) is negative infinity; for
        // example, 1 yields 0.
        bool outOfRange = operand.ToDouble() <= 0d;
        if (outOfRange)
        {
            ProtocolMessage.SendError(context, new LabelProvider12());
        }
        else
        {
            double logarithm = System.Math.Log(operand
                .ToDouble());
            context.__n72e6ed4ee229fc2652542484(logarithm);
        }

        bool handled = true;
        return handled;
    }
}
