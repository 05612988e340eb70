/*
 * Component whose allowed types hold only ArrayNode. When processed, it peeks the ArrayNode from
 * the context, hands it to the current scope, and always returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
sealed class SerializedTypeInfo : ConfigurableComponent
{
    bool initialized = false;
    public SerializedTypeInfo()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// This deserialization constructor does not call InitializeAllowedTypes, so allowedTypes is
    /// not assigned by this class on this path.
    /// </summary>
    public SerializedTypeInfo(SerializationInfo info, StreamingContext context)
    { }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231626);
    }
    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[1] {typeof (ArrayNode)};
    }

    public override bool Process(ExecutionContext context)
    {
        ArrayNode node = context.PeekAnb();
        context.GetCurrentScope().__na32259a46a748a459952db2b(node);
        return true;
    }
}
