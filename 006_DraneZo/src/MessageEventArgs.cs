/*
 * Event data carrying one message string fixed at construction.
 */
using System;

internal sealed class MessageEventArgs : EventArgs
{
	private readonly string message;

	public MessageEventArgs(string message)
	{
		this.message = message;
	}

	public string Message()
	{
		return message;
	}
}
