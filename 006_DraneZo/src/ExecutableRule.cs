/*
 * Unwinds the context's value stack down to the nearest SerializerState.
 */
using System;

[Serializable]
internal sealed class ExecutableRule : ProviderRegistry
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580374644);
    }

    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage message = context.GetValueStackView().PopTyped();
        // Pops until a SerializerState appears or the stack yields null. On null, a string and a
        // binding-table lookup are pushed. Otherwise the context receives true and the batch is
        // exited. Both paths return false.
        while (message != null && !(message is SerializerState))
            message = context.GetValueStackView().PopTyped();
        if (message == null)
        {
            context.GetValueStackView().PushString(StringDecoder2.GetString(1580221318));
            ((ObjectArrayList)context.GetValueStackView()).Append(context.GetBindingTable().__n0a14ed4f91a0332888f1713e().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580221339)));
        }
        else
        {
            context.__n72e6ed4ee229fc2652542484(true);
            context.ExitBatch();
        }
        return false;
    }
}
