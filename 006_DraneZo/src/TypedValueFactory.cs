/// <summary>
/// Wraps each buffer chain in a ByteStreamReader and handles each result by the reader's kind. Text
/// labels are registered with PendingTask together with the cursor, and a null label goes to
/// LogOnce instead. Integer and float kinds push a component count or a scale onto cssParser, and
/// other kinds are ignored. ProcessResult casts the cursor, so it expects cursors made by
/// CreateResult.
/// </summary>
internal sealed class TypedValueFactory : DocumentPageBase {
    protected override void ProcessResult(SequenceCursor cursor) {
        ByteStreamReader reader = (ByteStreamReader)cursor;
        CborKind kind = reader.GetColorSpace();
        switch (kind) {
            default:
                return;
            case CborKind.Text:
                string label = reader.GetLabel();
                if (label == null) {
                    LogOnce(label);
                    return;
                }
                PendingTask().Register(label, cursor);
                return;
            case CborKind.Integer:
                cssParser.Push(reader.GetComponentCount());
                return;
            case CborKind.Float:
                cssParser.Push(reader.GetScale());
                return;
        }
    }

    protected override SequenceCursor CreateResult(BufferChain buffer) {
        return new ByteStreamReader(buffer);
    }
}
