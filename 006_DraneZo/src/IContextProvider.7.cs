/// <summary>
/// Disposable service provider that also hands out a script context.
/// </summary>
internal interface IContextProvider : System.IServiceProvider, System.IDisposable
{
    ScriptContext GetContext();
}
