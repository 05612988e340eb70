/// <summary>
/// Interprets each token from an OperandCursor. Operators go to the handler by name, and integers
/// and reals are pushed onto Buffer. When the handler is a RecordingHandler and leaves a token
/// unhandled, that token's raw bytes are copied to its output.
/// </summary>
internal sealed class ResponseWriter : MessageProcessorBase {
    protected override void HandleMessage(IndexCursor message) {
        OperandCursor cursor = (OperandCursor)message;
        RecordingHandler recorder = GetHandler() as RecordingHandler;
        int start = cursor.GetIndex();
        if (recorder != null) {
            // Cleared before dispatch so the flag reflects only this token.
            recorder.SetHandled(false);
        }
        switch (cursor.GetKind()) {
        case OperandKind.Operator:
            string name = cursor.GetName();
            if (name == null) {
                // A null operator name goes to LogOnce instead of the handler.
                LogOnce(name);
            } else {
                GetHandler().Invoke(name, message);
            }
            break;
        case OperandKind.Integer:
            Buffer.Push(cursor.GetInteger());
            break;
        case OperandKind.Real:
            Buffer.Push(cursor.GetReal());
            break;
        }
        // The cursor has moved past the token, so start to end spans exactly its bytes.
        int end = cursor.GetIndex();
        if (recorder != null && !recorder.IsHandled()) {
            for (int i = start; i < end; i++) {
                recorder.GetOutput().WriteByte(cursor.GetSource()[i]);
            }
        }
    }
    protected override IndexCursor CreateMessage(ByteSegment segment) {
        return new OperandCursor(segment);
    }
}
