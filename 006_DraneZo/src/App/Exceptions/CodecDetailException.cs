/*
 * Exception subtype of CodecException that carries an optional message and no inner exception.
 */
namespace App.Exceptions
{
	internal class CodecDetailException : CodecException
	{
		public CodecDetailException()
		{
		}

		public CodecDetailException(string message) : base(message)
		{
		}
	}
}
