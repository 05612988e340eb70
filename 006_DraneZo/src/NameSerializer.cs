/*
 * Copies a message's summary into a TextSegment2 buffer as ASCII and appends the filled prefix to
 * the context, or reports a LabelProvider12 error when the text does not fit.
 */
using System;
using System.Text;

[Serializable]
internal sealed class NameSerializer : RecordFactory {

    bool initialized = false;


    public NameSerializer() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public NameSerializer(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) {
    }

    public override String GetKindName() {
        return StringDecoder2.GetString(1580235759);
    }

    void InitializeTypes() {
        this.allowedTypes = new Type[] { typeof(ProtocolMessage), typeof(TextSegment2) };
    }

    public override bool Process(ExecutionContext context) {
        TextSegment2 buffer = context.PeekAbei();
        ProtocolMessage name = context.PopTyped();
        // Under Encoding.ASCII's default replacement, non-ASCII characters become '?'.
        byte[] bytes = Encoding.ASCII.GetBytes(name.GetSummary());

        if (bytes.Length > buffer.Size()) {
            ProtocolMessage.SendError(context, new LabelProvider12());
        } else {
            // Only the first bytes.Length positions are written and the slice keeps just those, so
            // a 3-byte name in a size-10 buffer gives a 3-character slice.
            for (int i = 0; i < bytes.Length; ++i) {
                buffer.SetChar(i, (int)bytes[i]);
            }

            context.Append((ProtocolMessage)buffer.Slice(0, bytes.Length));
        }

        return true;
    }

}
