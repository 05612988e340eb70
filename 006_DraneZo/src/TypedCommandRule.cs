/*
 * Allows only ArrayNode. When processed, it reads the current ArrayNode from the execution context
 * without removing it, adds it to the current scope and always returns true. The serialization
 * constructor leaves the allowed types unset.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypedCommandRule : ConfigurableComponent
{
    private bool initialized;

    public TypedCommandRule()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypedCommandRule(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231505);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[1] { typeof(ArrayNode) };
    }

    public override bool Process(ExecutionContext context)
    {
        // This is a peek, so the node stays on the context. After the next line it is reachable
        // both there and from the current scope.
        ArrayNode node = context.PeekAnb();
        context.GetCurrentScope().Add(node);
        return true;
    }
}
