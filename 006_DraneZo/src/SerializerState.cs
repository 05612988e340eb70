/*
 * Runs as a two-pass step on the context's value stack. The first pass checks for a
 * ProtocolMessage and reports an error if there is none. Otherwise it appends a second-pass
 * instance and the message to the stack and enters a batch, and the second pass exits that batch.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializerState : ProviderRegistry, ICustomSerializable
{
    private bool firstPass = true;

    public SerializerState() : base() {}
    private SerializerState(bool firstPass) {
        this.firstPass = firstPass;
    }
    /// <summary>
    /// The field initializer still runs, so a deserialized instance starts as a first pass.
    /// </summary>
    public SerializerState(SerializationInfo info, StreamingContext context) {}
    public override string GetKindName() => StringDecoder2.GetString(1581230941);
    public override bool Process(ExecutionContext context)
    {
        bool pending = this.firstPass;
        bool missing;
        if (pending) {
            missing = !context.__neda80eac4ea34327848de079(typeof(ProtocolMessage));
            if (missing) {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
            ProtocolMessage message = context.__n248a847ee0631c608c3198f7();
            context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
            ((ObjectArrayList)(context.GetValueStackView()))
                .Append(new SerializerState(false));
            ((ObjectArrayList)(context.GetValueStackView()))
                .Append(message);
            context.EnterBatch();
            return false;
        }
        context.__n72e6ed4ee229fc2652542484(false);
        context.ExitBatch();
        return true;
    }
}
