/// <summary>
/// Abstract exception derived from SystemException that makes each subclass return an object from
/// GetValue.
/// </summary>
internal abstract class ErrorBase : System.SystemException
{
    public abstract object GetValue();
}
