/*
 * Defines a rule listing SerializableFlag as its allowed type, which only the parameterless
 * constructor sets. Its Process sends a TypeTokenTwo error on every call and returns true.
 */
using System;

[Serializable]
internal sealed class NoOpRule2 : NodeRegistry
{
    private bool initialized = false;

    public NoOpRule2()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public NoOpRule2(
        System.Runtime.Serialization.SerializationInfo ssi,
        System.Runtime.Serialization.StreamingContext sct)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220437);
    }

    void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(SerializableFlag) };
    }

    public override bool Process(ExecutionContext self)
    {
        ProtocolMessage.SendError(self, new TypeTokenTwo());
        return true;
    }
}
