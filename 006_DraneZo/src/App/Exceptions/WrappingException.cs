/*
 * ResourceFault subtype built either empty or from a message plus the inner exception it wraps.
 */
namespace App.Exceptions
{
	using System;

	internal class WrappingException : ResourceFault
	{
		public WrappingException()
		{
		}

		public WrappingException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
