/*
 * Disposable script host window combining browser window, event target, timers and document
 * holding, plus history, navigator, console and postMessage.
 */
using System;

internal interface IHostWindow : IBrowserWindow, IEventTarget, kek, vra, ITimerHost, aaiu, IDocumentHolder, IDisposable
{
	IObjectLog History
	{
		get;
	}

	[SerialName("navigator")]
	hzw Navigator
	{
		get;
	}

	[SerialName("console")]
	sow Console
	{
		get;
	}

	[SerialName("postMessage")]
	void PostMessage(object message);
}
