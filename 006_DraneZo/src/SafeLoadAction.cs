/*
 * A handler that accepts only RecordBase2 values. Process takes the record at the top of the
 * context and initializes it. An IOException is reported to the context as an error instead of
 * being thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SafeLoadAction : ComponentRegistry6
{
    private bool initialized = false;

    public SafeLoadAction()
    {
        // initialized is false on every new instance, so each parameterless construction sets
        // allowedTypes.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// This constructor does not call InitializeTypes.
    /// </summary>
    public SafeLoadAction(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580236233);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(RecordBase2) };
    }

    public override bool Process(ExecutionContext context)
    {
        RecordBase2 record = context.PeekJgd();
        try
        {
            record.Initialize();
        }
        catch (IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        // Returns true even after an IOException. Any other exception propagates.
        return true;
    }
}
