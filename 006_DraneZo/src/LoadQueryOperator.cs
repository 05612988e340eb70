/*
 * Operator that takes a ConfigTable from the execution context and reads one string entry from it
 * by a fixed key. It loads a ColorTransform5 for that name through
 * ColorIntentConverter.LoadProfile and passes the result to the current scope. ConfigTable is its
 * only allowed operand type.
 */
using System;

[System.Serializable]
internal sealed class LoadQueryOperator : ConfigurableComponent
{
    private bool initialized = false;

    public LoadQueryOperator()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public LoadQueryOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231140);
    }

    private void InitializeOperandTypes()
    {
        allowedTypes = new System.Type[] {typeof(ConfigTable)};
    }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable table = context.__n47b0497eb5bbeb3d80c36688();
        string profileName = table.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580222209));
        ColorTransform5 transform = ColorIntentConverter.LoadProfile(profileName);
        context.GetCurrentScope().ckvv(transform);
        // Returns true; this method appends nothing to the context.
        return true;
    }
}
