/// <summary>
/// Script-visible error that carries a numeric code and a name next to its message; both are fixed
/// at construction through private setters, and each public property is tagged with its
/// script-facing name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("DOMException")]
[Scope(ElementKind.Shared)]
internal sealed class DomException : ErrorBase {
    private ushort code;
    private string name;
    internal DomException(ushort code, string name, string message) : base(message) {
        Code = code;
        Name = name;
    }
    internal DomException(ushort code, string name, string message, System.Exception innerException) : base(message, innerException) {
        Code = code;
        Name = name;
    }
    [Tag("code")]
    public ushort Code {
        get {
            return code;
        }
        private set {
            code = value;
        }
    }
    [Tag("name")]
    public string Name {
        get {
            return name;
        }
        private set {
            name = value;
        }
    }
    /// <summary>
    /// Overridden only to attach the message tag; the text is still the base exception's.
    /// </summary>
    [Tag("message")]
    public override string Message {
        get {
            return base.Message;
        }
    }
}
