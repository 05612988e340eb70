/*
 * Command that pushes a TextSegment2 of a fixed string tied to the current stream, and always
 * reports success.
 */
using System;

[Serializable]
internal sealed class WriteMarkerCommand : NodeRegistry {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580714173);
    }

    public override bool Process(ExecutionContext a) {
        string d = StringDecoder2.GetString(1581228553);
        a.Push(new TextSegment2(d, a.GetCurrentStream()));
        bool g = true;
        return g;
    }
}
