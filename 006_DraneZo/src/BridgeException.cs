/// <summary>
/// Abstract exception base whose subclasses must supply a value through ReadValue.
/// </summary>
internal abstract class BridgeException : System.SystemException
{
    public abstract object ReadValue();
}
