/*
 * Disposable package stream that attaches and detaches vka parts. It provides input, output and
 * decoded streams, its property map and its length, and writes through a filter.
 */
using System;
using System.IO;

internal interface IPackageStream : IDisposable
{
	void Attach(vka part);

	void Detach(vka part);

	Stream GetInputStream();

	Stream GetOutputStream();

	IPropertyMap GetProperties();

	long GetLength();

	Stream GetDecodedStream();

	void Write(IStreamFilter2 filter, IPropertyMap properties, Stream stream);
}
