/*
 * Exception that carries a message and an optional inner exception, passing both to Exception.
 */
using System;

namespace GalnoRas.Editor.HtmlCss.Exceptions
{
	public class InvalidImageFormatException : Exception
	{
		public InvalidImageFormatException(string message) : base(message)
		{
		}

		public InvalidImageFormatException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
