namespace GalnoRas.Editor
{
	using System;

	/// <summary>
	/// Thrown when the given password is incorrect.
	/// </summary>
	public sealed class IncorrectPasswordException : Exception
	{
		internal IncorrectPasswordException() { }
		internal IncorrectPasswordException(string message) : base(message) { }
		internal IncorrectPasswordException(string message, Exception cause) : base(message, cause) { }
	}
}
