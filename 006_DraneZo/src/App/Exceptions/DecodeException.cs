/*
 * Decoding error type under ResourceFault; all three constructors just forward their arguments to
 * the base.
 */
namespace App.Exceptions
{
	using System;

	internal class DecodeException : ResourceFault
	{
		public DecodeException()
		{
		}

		public DecodeException(string message) : base(message)
		{
		}

		public DecodeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
