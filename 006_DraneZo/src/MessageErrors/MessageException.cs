/*
 * Plain exception whose constructors forward an empty, a message, or a
 * message-plus-inner-exception argument list to Exception.
 */
using System;

namespace MessageErrors
{
	internal class MessageException : Exception
	{
		public MessageException()
		{
		}

		public MessageException(string message)
			: base(message)
		{
		}

		public MessageException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
