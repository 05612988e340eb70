/*
 * Disposable, enumerable message built from labelled parts, each added from a stream or a byte
 * array with a name and content type.
 */
using System.Collections.Generic;

internal interface IMessageStream : IEnumerable<ILabeledValue>, System.Collections.IEnumerable, System.IDisposable
{
	MessageMetadata Metadata();
	void Configure(MessageMetadata metadata);
	ILabeledValue Append(string name, string contentType, System.IO.Stream content);
	ILabeledValue Append(string name, string contentType, byte[] content);
	/// <summary>
	/// Writes the assembled message to the given output stream.
	/// </summary>
	void Finish(System.IO.Stream output);
}
