/// <summary>
/// Abstract system exception whose subclasses expose an arbitrary payload object.
/// </summary>
internal abstract class ErrorWrapper : System.SystemException {
    public abstract object Payload();
}
