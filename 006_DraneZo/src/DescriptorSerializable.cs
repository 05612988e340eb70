using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DescriptorSerializable : ConfigurableComponent
{
    private bool initialized = false;

    public DescriptorSerializable()
    {
        // A newly built instance always has initialized false, so the allowed types are always set
        // here. The serialization constructor skips this step.
        bool needsInitialization = !initialized;
        if (needsInitialization)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public DescriptorSerializable(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231636);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ArrayNode) };
    }

    /// <summary>
    /// Takes the array on top of the stack without popping it and sets it as the current scope's
    /// array.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ArrayNode array = context.PeekAnb();
        context.GetCurrentScope().SetArray(array);
        return true;
    }
}
