/*
 * Factory contract that makes operation results from a message or an exception, and event
 * listeners from date input values.
 */
using System;

internal interface IResultFactory
{
	OperationResult FromMessage(string message);

	OperationResult Failure(Exception exception, bool handled);

	IEventListener Create(DateInput input, InputValue value, string text);

	IEventListener CreateWith(DateInput input, InputValue value, object state);
}
