/// <summary>
/// Abstract system exception whose subclasses supply a value typed as object.
/// </summary>
internal abstract class ScriptException : System.SystemException
{
    public abstract object GetValue();
}
