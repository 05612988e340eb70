using System;

/// <summary>
/// Binder whose Bind takes a callback on a log scope and returns a binder, so calls can be chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level3)]
internal interface IEventBinder
{
	IEventBinder Bind(Action<ILogScope> callback);
}
