/// <summary>
/// Pops two operands and pushes true when they differ. If both are NumericValue3 and the left is
/// IntegerValue6 or LongValue, a NumericValue5 right operand is compared as single-precision floats
/// and a LongValue right operand as 64-bit integers. Other numeric pairs use CompareTo, and
/// non-numeric pairs use Equals.
/// </summary>
[System.Serializable]
internal sealed class ComparisonCondition : ProcessorSet
{
    private bool initialized;

    public ComparisonCondition()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public ComparisonCondition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580631999);
    }

    private void InitializeAllowedTypes()
    {
        // Both operand slots accept the same type.
        allowedTypes = new System.Type[2]
        {
            typeof(ProtocolMessage),
            typeof(ProtocolMessage)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        // The right operand is popped first because it was pushed last.
        ProtocolMessage right = context.PopTyped();
        ProtocolMessage left = context.PopTyped();
        if (right is NumericValue3 && left is NumericValue3)
        {
            if ((left is IntegerValue6 || left is LongValue) && right is NumericValue5)
            {
                context.Append(((NumericValue3)left).ToSingle() != ((NumericValue3)right).ToSingle());
            }
            else if ((left is IntegerValue6 || left is LongValue) && right is LongValue)
            {
                context.Append(((NumericValue3)left).ToInt64() != ((NumericValue3)right).ToInt64());
            }
            else
            {
                context.Append(((NumericValue3)left).CompareTo(right) != 0);
            }
        }
        else
        {
            context.Append(!left.Equals((object)right));
        }
        // Returns true on every path, including when the operands are equal.
        return true;
    }
}
