/*
 * Component that limits its allowed types to ConfigTable when created normally. Its processing
 * calls one step on the execution context and then returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializableHandler : ConfigurableComponent
{
    private bool initialized = false;
    public SerializableHandler()
    {
        // initialized is always false at this point in a new object, so setup runs once on every
        // normal construction.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The deserialization constructor does no setup, so allowedTypes is not assigned by this class
    /// on that path.
    /// </summary>
    public SerializableHandler(SerializationInfo info, StreamingContext context)
    {
    }
    public override string GetKindName() => StringDecoder2.GetString(1581231884);

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ConfigTable) };
    }

    public override bool Process(ExecutionContext context)
    {
        context.__n8c4763d5e04cbe367d5eecd8();
        return true;
    }
}
