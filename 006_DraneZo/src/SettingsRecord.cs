[System.Serializable]
internal sealed class SettingsRecord : FontSubsetter4
{
    /// <summary>
    /// The field initializer runs before the constructor body, so this check always passes;
    /// allowedTypes is set exactly once per construction.
    /// </summary>
    private bool initialized = false;

    public SettingsRecord()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Deserialization leaves allowedTypes unset, because only the parameterless constructor
    /// initializes it.
    /// </summary>
    public SettingsRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231184);
    }

    private void InitializeAllowedTypes()
    {
        // Ten slots, each accepting the same numeric type.
        allowedTypes = new System.Type[10]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        // The cast runs only for its side effect: a variable of the wrong type throws
        // InvalidCastException before the error is sent.
        _ = (TextItem)(object)context.GetCurrentScope().GetVariables().Lookup(StringDecoder2.GetString(1580233697));
        // Always reports a fault and still returns true.
        ProtocolMessage.SendError(context, new SerializableFault());
        return true;
    }
}
