/*
 * Operator that takes a key from the execution context, looks it up in the context's binding table
 * and appends the bound value. When no binding exists it reports an error instead.
 */
using System;

[System.Serializable]
internal sealed class LookupOperator : ProviderRegistry4
{
    private bool initialized = false;

    public LookupOperator()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public LookupOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580435103);
    }

    private void InitializeOperandTypes()
    {
        allowedTypes = new System.Type[] {typeof(ProtocolMessage)};
    }

    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage key = context.PopTyped();
        ProtocolMessage value = context.GetBindingTable().__n0990156c8b1ed220ceb475c2(key);
        // A null result from the table counts as not found; the key is not put back, so it has
        // been consumed when the error is raised.
        bool notFound = value == null;
        if (notFound)
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
        }
        else
        {
            context.Append(value);
        }
        // True is returned in both branches.
        return true;
    }
}
