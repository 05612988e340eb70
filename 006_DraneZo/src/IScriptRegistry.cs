/// <summary>
/// Declares registering a named handler that receives a HandlerContext.
/// </summary>
internal interface IScriptRegistry {
    void RegisterHandler(string name, System.Action<Scripting.HandlerContext> handler);
}
