/*
 * Validates the stream against the descriptor, then returns file info from the handler registered
 * for the descriptor's format.
 */
using System;
using System.IO;

internal sealed class StreamConverter2
{
	public StreamConverter2()
	{
	}

	public FileMetadata Convert(Stream stream, FileDescriptor descriptor)
	{
		Validator.ValidateStream(stream, descriptor);
		return new FormatHandlerRegistry4().GetHandler(descriptor.GetFormat()).GetInfo(stream, descriptor);
	}
}
