/*
 * Exception that can be built only with a message.
 */
using System;

namespace SimpleErrors
{
	internal class SimpleMessageException : Exception
	{
		public SimpleMessageException(string message)
			: base(message)
		{
		}
	}
}
