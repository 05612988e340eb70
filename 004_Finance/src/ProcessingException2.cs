using System;
using System.Runtime.InteropServices;

/// <summary>
/// Exception child class created to provide explicit exceptions
/// for data file processing.
/// </summary>
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000A")]
internal sealed class ProcessingException2 : ReportProcessingException
{
	public ProcessingException2() {}

	public ProcessingException2(string message)
		: base(message)
	{}

	public ProcessingException2(string message, Exception inner)
		: base(message, inner)
	{ }

	/// <summary>
	/// Serialization constructor, needed so the exception can be rebuilt when it crosses an
	/// application domain or is deserialized.
	/// </summary>
	protected ProcessingException2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{ }
}
