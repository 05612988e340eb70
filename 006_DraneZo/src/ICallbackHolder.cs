/// <summary>
/// Extends document info with a get and set pair for one callback reference.
/// </summary>
interface ICallbackHolder : IDocumentInfo {
    CallbackRef GetCallback();

    void SetCallback(CallbackRef callback);
}
