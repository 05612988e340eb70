/*
 * Codec exception for load failures, declared in its own namespace; handlers that catch
 * CodecException also catch it, and its constructors only forward their arguments.
 */
namespace App.Exceptions.Extended
{
	using System;

	internal class CodecLoadException : App.Exceptions.CodecException
	{
		public CodecLoadException()
		{
		}

		public CodecLoadException(string message) : base(message)
		{
		}

		public CodecLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
