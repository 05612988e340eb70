using System;
using System.Runtime.Serialization;

/// <summary>
/// Derives from ParseException, so handlers catching ParseException also catch this. The protected
/// constructor lets the [Serializable] type be rebuilt on deserialization.
/// </summary>
[Serializable()]
internal sealed class DateRangeException : ParseException
{
	/// <summary>
	/// Constructor
	/// </summary>
	public DateRangeException() : base() { }
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="message"></param>
	public DateRangeException(String message) : base(message) { }
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="message"></param>
	/// <param name="innerException"></param>
	public DateRangeException(String message, Exception innerException) : base(message, innerException) { }
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	protected DateRangeException(SerializationInfo info, StreamingContext context) : base(info, context) {}
}
