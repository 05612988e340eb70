/*
 * Two registration points, each taking an Action<object> callback for enqueue or dequeue.
 */
using System;

internal interface IActionQueue

{

	public abstract void OnEnqueue(Action<object> action);

	public abstract void OnDequeue(Action<object> action);
}
