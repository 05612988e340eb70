/*
 * Pairs a message with an exception and offers a shared Empty instance whose two fields are left
 * null.
 */
using System;

internal sealed class ErrorHolder
{
	public string Message;

	public Exception Error;

	public static readonly ErrorHolder Empty = new ErrorHolder();
}
