namespace GalnoRas.Editor
{
	using System;

	/// <summary>
	/// Thrown when given data are content of file, which is not supported for conversion.
	/// </summary>
	public sealed class InvalidFormatException : Exception
	{
		internal InvalidFormatException() {}
		internal InvalidFormatException(string message) : base(message) {}
		internal InvalidFormatException(string message, Exception cause) : base(message, cause) {}
	}
}
