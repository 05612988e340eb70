/*
 * Wraps a WebResponse as a Response. ContentType comes from the response headers, the encoding is
 * supplied by the caller, and Data reads the response body once and caches it. Dispose closes the
 * underlying response. A disposing call also clears the reference to it.
 */
using System.IO;
using System.Net;
using System.Text;

internal abstract class WebResponseContent<T> : Aspose.Foundation.UriResolver.RequestResponses.Response where T : WebResponse
{
	private readonly Encoding encoding;
	private byte[] data;
	private bool dataLoaded;
	private T webResponse;

	protected WebResponseContent(T webResponse, Encoding encoding)
	{
		this.encoding = encoding;
		this.SetResponse(webResponse);
	}

	protected bool GetDataLoaded()
	{
		return this.dataLoaded;
	}

	private void SetDataLoaded(bool value)
	{
		this.dataLoaded = value;
	}

	protected T GetResponse()
	{
		return this.webResponse;
	}

	private void SetResponse(T webResponse)
	{
		this.webResponse = webResponse;
	}

	public override string ContentType
	{
		get
		{
			// The header collection returns null when no Content-Type header is present.
			return GetResponse().Headers[HttpResponseHeader.ContentType];
		}
	}

	public override Encoding ContentEncoding
	{
		get
		{
			return this.encoding;
		}
	}

	public override byte[] Data
	{
		get
		{
			// Later calls return the cached array without touching the connection again.
			if (GetDataLoaded())
			{
				return this.data;
			}
			//read data from connection
			using (Stream inStream = this.GetResponse().GetResponseStream())
			{
				// 8192 bytes is only the size of each chunk read. The total body can be any
				// length, since it grows in the MemoryStream.
				byte[] dataBuf = new byte[8192];
				MemoryStream byteOut;
				byteOut = new MemoryStream();
				try
				{
					//copy to byteOut
					int readCount;
					while ((readCount = inStream.Read(dataBuf, 0, dataBuf.Length)) > 0)
					{
						byteOut.Write(dataBuf, 0, readCount);
					}
					this.data = byteOut.ToArray();
				}
				finally
				{
					byteOut.Dispose();
				}
			}
			// The flag is set only after a complete copy. If reading throws, dataLoaded stays
			// false and the next access reads from a fresh response stream.
			SetDataLoaded(true);

			return this.data;
		}
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing)
		{
			this.GetResponse().Close();
			// After this, only a Data value that is already cached can be read. ContentType and an
			// uncached Data would dereference the cleared response.
			this.SetResponse(default(T));
		}
		else
		{
			// On the finalizer path the response is closed only once its data has been read.
			if (GetDataLoaded())
			{
				this.GetResponse().Close();
			}
		}
	}
}
