/// <summary>
/// Disposable window host that combines several window interfaces and adds history, navigator,
/// console and postMessage. Only the last three are bound to script by name.
/// </summary>
internal interface IWindowHost2 : IWindowHost, IEventDispatcher, qqe, ltq, cmg, odw, IDocumentHolder, System.IDisposable {
  IStateStore History { get; }
  [BindingName("navigator")]
  vvx Navigator { get; }
  [BindingName("console")]
  IConsoleLogger Console { get; }
  [BindingName("postMessage")]
  void PostMessage(object message);
}
