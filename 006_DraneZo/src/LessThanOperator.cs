/*
 * Implements a less-than comparison on two numeric values or on two text segments and pushes the
 * boolean result. Mixed integer and float operands are compared as floats, while integer or long
 * pairs are compared as 64-bit values. Any other pair of operand types reports an error through
 * ProtocolMessage.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class LessThanOperator : ProcessorSet
{
    private bool initialized = false;
    public LessThanOperator()
    {
        if (!this.initialized)
        {
            Initialize();
            this.initialized = true;
        }
    }

    public LessThanOperator(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580631219);
    }
    void Initialize()
    {
        allowedTypes = new Type[] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext cmdValidator)
    {
        if (cmdValidator.CheckTypes(typeof(NumericValue3), typeof(NumericValue3)))
        {
            // The first value read is used as the right operand and the second as the left, so the
            // value nearer the top is the right-hand side.
            var right = cmdValidator.PeekDnh();
            var left = cmdValidator.PeekDnh();
            // Example: left 3 as an IntegerValue6 and right 2.5 as a NumericValue5 are compared as
            // 3f < 2.5f, which pushes false.
            if ((left is IntegerValue6 || left is LongValue) && right is NumericValue5)
            {
                cmdValidator.PushBool(left.ToSingle() < right.ToSingle());
            }
            else if ((left is IntegerValue6 || left is LongValue) && right is LongValue)
            {
                cmdValidator.PushBool(left.ToInt64() < right.ToInt64());
            }
            else
            {
                // This branch covers every other numeric pairing, such as a left operand that is
                // not an integer or long type. It relies on the operands' own CompareTo.
                cmdValidator.PushBool(left.CompareTo(right) < 0);
            }
        }
        else if (cmdValidator.CheckTypes(typeof(TextSegment2), typeof(TextSegment2)))
        {
            var right = cmdValidator.PeekAbei();
            var left = cmdValidator.PeekAbei();
            cmdValidator.PushBool(left.CompareTo(right) < 0);
        }
        else
        {
            ProtocolMessage.SendError(cmdValidator, new NameOnlyHandler());
        }

        // The method returns true on all three paths, including the error path.
        return true;
    }
}
