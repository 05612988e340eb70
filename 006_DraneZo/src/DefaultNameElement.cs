/// <summary>
/// Exception wrapper that substitutes a message from the string table when the given message is
/// null.
/// </summary>
internal sealed class DefaultNameElement : ExceptionWrapper {
    public DefaultNameElement(string message, ExceptionWrapper innerException) : base(message == null ? StringTable5.Lookup(-843910242) : message, innerException, (object)null) {
    }
}
