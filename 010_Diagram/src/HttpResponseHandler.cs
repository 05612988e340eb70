/*
 * Checks the HTTP response to a request. CopyResponse stores the request's method, and
 * VerifyResponse uses it to decide which status codes count as success. CopyResponse must
 * therefore run first; while the method is unset, only 200 is accepted. On failure,
 * ThrowResponseError builds an ApiException from the response body if it can, or from the status
 * description if it cannot. FetchText returns its argument unchanged.
 */
using System;
using System.IO;
using System.Net;

internal sealed class HttpResponseHandler : IResponseWriter
{
	/// <summary>
	/// Set only by CopyResponse and read by VerifyResponse.
	/// </summary>
	private string requestMethod;

	public string FetchText(string url)
	{
		return url;
	}

	public void CopyResponse(WebRequest request, Stream stream)
	{
		this.requestMethod = request.Method;
	}

	public void VerifyResponse(HttpWebResponse response, Stream stream)
	{
		// One method name also accepts 204 No Content, and two others also accept 201 Created.
		// Every other case, including those methods with a different status, must return 200 to
		// pass.
		if (this.requestMethod == StringTable.GetString2(-231297817))
		{
			if (response.StatusCode == HttpStatusCode.NoContent)
			{
				return;
			}
		}
		else
		{
			if (this.requestMethod == StringTable.GetString2(-231298022))
			{
				if (response.StatusCode == HttpStatusCode.Created)
				{
					return;
				}
			}
			else
			{
				if (this.requestMethod == StringTable.GetString2(-231297811) && response.StatusCode == HttpStatusCode.Created)
				{
					return;
				}
			}
		}
		if (response.StatusCode != HttpStatusCode.OK)
		{
			this.ThrowResponseError(response, stream);
		}
	}

	private void ThrowResponseError(HttpWebResponse A_0, Stream A_1)
	{
		try
		{
			// An empty body gives an exception carrying only the status description.
			if (A_1.Length == 0L)
			{
				throw new ApiException(A_0.StatusDescription, ResultCodes.InvalidInput.Code, A_0.StatusCode, null);
			}
			// Rewinds so the whole body is read, whatever the stream's current position.
			A_1.Position = 0L;
			StreamReader streamReader = new StreamReader(A_1);
			try
			{
				string text = streamReader.ReadToEnd();
				ErrorHolder errorResponse = (ErrorHolder)JsonDeserializer.Deserialize(text, typeof(ErrorHolder));
				// If the body does not deserialize to an error object, the raw body text becomes
				// the exception message.
				if (errorResponse == null || errorResponse.Error == null)
				{
					errorResponse = new ErrorHolder();
					errorResponse.Error = new ApiException(text, ResultCodes.InvalidInput.Code, A_0.StatusCode, null);
				}
				throw errorResponse.Error;
			}
			finally
			{
				if (streamReader != null)
				{
					((IDisposable)streamReader).Dispose();
				}
			}
		}
		catch (ApiException)
		{
			// An ApiException from the body passes through as is. Any other failure is replaced by
			// one built from the status description, such as a non-seekable stream throwing on
			// Length or invalid JSON.
			throw;
		}
		catch (Exception)
		{
			throw new ApiException(A_0.StatusDescription, ResultCodes.InvalidInput.Code, A_0.StatusCode, null);
		}
	}
}
