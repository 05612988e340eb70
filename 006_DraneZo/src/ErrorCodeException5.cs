/// <summary>
/// Exception that carries a 16-bit error code, with or without a message, which callers read back
/// through GetErrorCode.
/// </summary>
internal sealed class ErrorCodeException5 : System.Exception {
    private ushort errorCode;
    public ErrorCodeException5(ushort errorCode) {
        this.errorCode = errorCode;
    }
    public ErrorCodeException5(ushort errorCode, string message) : base(message) {
        this.errorCode = errorCode;
    }
    internal ushort GetErrorCode() => errorCode;
}
