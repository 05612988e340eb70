/// <summary>
/// Wraps a string as an IInputState that reports only repeat as true. Because IsPressed is always
/// false, GetName always returns null. ToString returns the wrapped text, and OpenStream returns
/// null because the constructor only ever stores a string.
/// </summary>
internal sealed class ContentWrapper : IInputState {
    private object payload;

    internal ContentWrapper(string text) {
        this.payload = text;
    }

    public bool IsPressed() {
        return false;
    }

    public bool IsReleased() {
        return false;
    }

    public bool IsRepeat() {
        return true;
    }

    public bool IsHandled() {
        return false;
    }

    public object GetPayload() {
        return this.payload;
    }

    public string GetName() {
        if (!IsPressed()) {
            return null;
        }
        return GetPayload() as string;
    }

    public System.IO.Stream OpenStream() {
        return GetPayload() as System.IO.Stream;
    }

    public override string ToString() {
        if (!IsRepeat()) {
            return base.ToString();
        }
        return ReadString();
    }

    public string ReadString() {
        return this.payload as string;
    }
}
