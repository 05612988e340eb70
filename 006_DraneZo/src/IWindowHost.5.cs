/// <summary>
/// Script window host combining the window, event, timer, document and disposal contracts. It adds
/// history, navigator and console properties and postMessage; all but History carry a BindingName.
/// </summary>
internal interface IWindowHost : IBrowserWindow, IEventDispatcher, IJsEventTarget, IJsDisposable, ITimerHost, IDefaultViewDocument, IDocumentHolder2, System.IDisposable
{
	ITimer History
	{
		get;
	}

	[BindingName("navigator")]
	drf Navigator
	{
		get;
	}

	[BindingName("console")]
	Console2 Console
	{
		get;
	}

	[BindingName("postMessage")]
	void PostMessage(object message);
}
