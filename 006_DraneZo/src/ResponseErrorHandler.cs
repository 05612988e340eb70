/*
 * Checks web responses. The request's method is recorded when the request is written, and
 * ReadResponse later uses it to accept 204 or 201 for three specific methods, or 200 for any
 * method. Any other response raises a zna built from the response body. Encode returns its input
 * unchanged.
 */
using System;
using System.IO;
using System.Net;

internal sealed class ResponseErrorHandler : IHttpTransport
{
	private string requestMethod;

	public string Encode(string value)
	{
		return value;
	}

	public void __nde251ca16ec43feee8b22b31(WebRequest request, Stream stream)
	{
		// Must run before ReadResponse, because while requestMethod is null none of the method
		// checks match and only 200 passes.
		requestMethod = request.Method;
	}

	public void ReadResponse(HttpWebResponse response, Stream stream)
	{
		// Each method check is an early success, so a 201 for a method other than the two tested
		// with Created falls through and is raised as an error.
		if (requestMethod == StringTable5.Lookup(-845109638) && response.StatusCode == HttpStatusCode.NoContent)
		{
			return;
		}
		if (requestMethod == StringTable5.Lookup(-845109643) && response.StatusCode == HttpStatusCode.Created)
		{
			return;
		}
		if (requestMethod == StringTable5.Lookup(-844875116) && response.StatusCode == HttpStatusCode.Created)
		{
			return;
		}
		if (response.StatusCode != HttpStatusCode.OK)
		{
			ThrowResponseError(response, stream);
		}
	}

	private void ThrowResponseError(HttpWebResponse response, Stream stream)
	{
		StreamReader streamReader = default(StreamReader);
		try
		{
			// An empty body gives an error built from the status description alone.
			if (stream.Length == 0L)
			{
				throw new zna(response.StatusDescription, HttpErrorCatalog.BadRequestInvalidInput.Code, response.StatusCode, (string)null);
			}
			// Rewinds so the whole body is read wherever the stream was left.
			stream.Position = 0L;
			StreamReader streamReader2 = new StreamReader(stream);
			streamReader = streamReader2;
			try
			{
				string text = streamReader.ReadToEnd();
				string content = text;
				// The body is parsed as hei. If parsing gives null or no Error, the raw body text
				// becomes the message of a new zna that carries the status code.
				hei errorResponse = (hei)lhb.csqm(content, typeof(hei));
				if (errorResponse == null || errorResponse.Error == null)
				{
					errorResponse = new hei();
					errorResponse.Error = new zna(content, HttpErrorCatalog.BadRequestInvalidInput.Code, response.StatusCode, (string)null);
				}
				throw errorResponse.Error;
			}
			finally
			{
				((IDisposable)streamReader)?.Dispose();
			}
		}
		catch (zna)
		{
			// A zna passes through unchanged, so only other failures, such as a read or parse
			// exception, are replaced by the status-description error below.
			throw;
		}
		catch (Exception)
		{
			throw new zna(response.StatusDescription, HttpErrorCatalog.BadRequestInvalidInput.Code, response.StatusCode, (string)null);
		}
	}
}
