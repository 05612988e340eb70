/// <summary>
/// Window host combining window, event, storage, history, timer, document and disposal interfaces,
/// and exposing history, navigator, console and postMessage.
/// </summary>
internal interface IWindowHost: IWindow, IEventTarget, IStorageAccess, IHistoryAccess, ITimerHost, IDocumentView, IDocumentHost, System.IDisposable {
  IRecordWriter History {
    get;
  }
  [DomProperty("navigator")]
  cvi Navigator {
    get;
  }
  [DomProperty("console")]
  IConsoleLogger Console {
    get;
  }
  [DomProperty("postMessage")]
  void PostMessage(object message);
}
