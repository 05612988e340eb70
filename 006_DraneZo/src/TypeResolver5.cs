/*
 * Record factory whose Process turns the next value in the execution context into an int. A number
 * is converted directly, and text is first parsed with ValueParser2. Text that fails to parse, or
 * any other value, sends a ProtocolMessage error instead. Process always returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeResolver5 : RecordFactory
{
    private bool initialized = false;

    public TypeResolver5()
    {
        // The field initializer has already set initialized to false, so InitializeTypes runs in
        // every parameterless construction. The deserialization constructor skips it.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public TypeResolver5(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235534);
    }

    private void InitializeTypes()
    {
        supportedTypes = new Type[]
        {
            typeof(ProtocolMessage)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        bool isNumber = context.IsNextOfType(typeof(NumericValue3));

        if (isNumber)
        {
            NumericValue3 number = context.PeekDnh();
            context.PushResult(number.ToInt32());
        }
        else
        {
            bool isText = context.IsNextOfType(typeof(TextSegment2));

            if (isText)
            {
                TextSegment2 text = context.PeekAbei();

                try
                {
                    NumericValue3 parsed = ValueParser2.Parse(text.ToText());
                    context.PushResult(parsed.ToInt32());
                }
                catch (FormatException)
                {
                    // Only a FormatException from parsing becomes an error message; any other
                    // exception propagates.
                    ProtocolMessage.SendError(context, new NamedTypeInfo2());
                }
            }
            else
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
            }
        }

        return true;
    }
}
