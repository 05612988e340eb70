/*
 * Encoding error type under ResourceFault; each constructor forwards its message and optional
 * inner exception to the base.
 */
namespace App.Exceptions
{
	using System;

	internal class EncodeException : ResourceFault
	{
		public EncodeException()
		{
		}

		public EncodeException(string message) : base(message)
		{
		}

		public EncodeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
