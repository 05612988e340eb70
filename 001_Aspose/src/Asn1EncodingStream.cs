/*
 * Wraps a caller's output stream in a BufferedOutputStream2 and pairs it with an ObjectIdentifier
 * naming the content type; callers write through GetStream, then call FinishEncoding, which passes
 * the buffered stream to StreamUtil.axgd and disposes it.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class Asn1EncodingStream : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ObjectIdentifier contentType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Stream contentStream;

	public Asn1EncodingStream(System.IO.Stream contentStream) : this(ChartRecordKeys.ChartKey046, contentStream)
	{
	}

	[Obsolete("Use 'DerObjectIdentifier' variant instead")]
	public Asn1EncodingStream(string contentType, System.IO.Stream contentStream) : this(contentType, contentStream, StreamUtil.axgd())
	{
	}

	[Obsolete("Use 'DerObjectIdentifier' variant instead")]
	public Asn1EncodingStream(string contentType, System.IO.Stream contentStream, int bufSize) : this(new ObjectIdentifier(contentType), contentStream, bufSize)
	{
	}

	public Asn1EncodingStream(ObjectIdentifier contentType, System.IO.Stream contentStream) : this(contentType, contentStream, StreamUtil.axgd())
	{
	}

	public Asn1EncodingStream(ObjectIdentifier contentType, System.IO.Stream contentStream, int bufSize)
	{
		this.contentType = contentType;
		// GetStream returns this wrapper rather than the stream passed in; constructors without
		// bufSize take the size from StreamUtil.axgd().
		this.contentStream = new BufferedOutputStream2(contentStream, bufSize);
	}

	public string GetObjectIdText()
	{
		return this.contentType.aush();
	}

	public ObjectIdentifier GetObjectId()
	{
		return this.contentType;
	}

	public System.IO.Stream GetStream()
	{
		return this.contentStream;
	}

	public void FinishEncoding()
	{
		// The using block disposes the buffered stream even when StreamUtil.axgd throws, so
		// nothing can be written after this call.
		using (this.contentStream)
		{
			StreamUtil.axgd(this.contentStream);
		}
	}

	public void Dispose()
	{
		this.ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	protected void ReleaseResources(bool disposing)
	{
		if (disposing)
		{
			this.contentStream.Dispose();
		}
	}
}
