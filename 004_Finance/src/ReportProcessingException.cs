/*
 * Non-sealed exception type offering the standard constructors, including one that takes an inner
 * exception.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d00006")]
internal class ReportProcessingException : Exception
{
	public ReportProcessingException()
	{
	}

	public ReportProcessingException(string message) : base(message)
	{
	}

	public ReportProcessingException(string message, Exception innerException) : base(message, innerException)
	{
	}

	/// <summary>
	/// Serialization constructor that hands the stored data to the base Exception.
	/// </summary>
	protected ReportProcessingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
	{
	}
}
