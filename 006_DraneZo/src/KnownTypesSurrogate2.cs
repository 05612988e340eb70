/*
 * A serializable rule set whose default constructor limits allowedTypes to IntegerValue6 and
 * ProtocolMessage. Its Process answers every context with a SerializableFault error and reports
 * true.
 */
#nullable disable
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class KnownTypesSurrogate2 : LargeRuleSet
{
    private bool initialized = false;

    public KnownTypesSurrogate2()
    {
        if (!initialized)
        {
            RegisterTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The deserialization constructor registers no types itself.
    /// </summary>
    public KnownTypesSurrogate2(SerializationInfo a, StreamingContext b)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235325);
    }

    private void RegisterTypes()
    {
        allowedTypes = new Type[] { typeof(IntegerValue6), typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext a)
    {
        ProtocolMessage.SendError(a, new SerializableFault());
        return true;
    }
}
