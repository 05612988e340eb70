/*
 * Base type for codec errors, deriving from BaseFaults.BaseFault and passing the message and inner
 * exception to it unchanged.
 */
namespace App.Exceptions
{
	using System;

	internal class CodecException : BaseFaults.BaseFault
	{
		public CodecException()
		{
		}

		public CodecException(string message) : base(message)
		{
		}

		public CodecException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
