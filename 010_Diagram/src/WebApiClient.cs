/*
 * Sends HTTP requests through WebRequest and turns responses into a stream, a string, the response
 * object, or a deserialized type. CreateRequest builds the body and lets every handler see the
 * request and buffered body before sending. ReadResponse buffers the whole response, lets each
 * handler check it, then converts it. GetResponse returns error responses instead of throwing when
 * the server sent one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Builds web requests and reads their responses
/// </summary>
internal sealed class WebApiClient
{
	/// <summary>
	/// These headers are added to every request unless the caller's headers already contain the
	/// same key.
	/// </summary>
	readonly Dictionary<string, string> defaultHeaders = new Dictionary<string, string>();
	readonly List<IResponseWriter> handlers;

	public WebApiClient(List<IResponseWriter> aspectExecuters)
	{
		handlers = aspectExecuters;
	}

	static byte[] BuildRequestBody(Dictionary<string, object> data, string boundary)
	{
		Stream stream = new MemoryStream();

		string formItem;

		byte[] byteArray;

		bool hasParameter = false;

		// With several entries, each part after the first is preceded by a table-string separator.
		// Files get their bytes after a formatted header, other values are JSON-serialized into
		// another header format, and a closing boundary ends the body.
		if (data.Count > 1)
		{
			foreach (var parameter in data)
			{
				if (hasParameter)
					stream.Write(

						Encoding.UTF8.GetBytes(StringTable.GetString2(-231431176)), 0,
						Encoding.UTF8.GetByteCount(StringTable.GetString2(-231431176)));

				hasParameter = true;

				if (parameter.Value is EncodedValues)
				{
					EncodedValues uploadFileData = (EncodedValues)parameter.Value;

					formItem = System.String.Format(StringTable.GetString2(-231297553), boundary, parameter.Key, uploadFileData.GetSecondText());

					stream.Write(
						Encoding.UTF8.GetBytes(formItem),
						0, Encoding.UTF8.GetByteCount(formItem));

					stream.Write(uploadFileData.GetBinaryData(), 0, uploadFileData.GetBinaryData().Length);
				}
				else
				{
					string tmp = SimpleJsonWriter.Serialize(parameter.Value);

					formItem = System.String.Format(StringTable.GetString2(-231297650), boundary, parameter.Key, tmp);

					stream.Write(
						Encoding.UTF8.GetBytes(formItem),
						0, Encoding.UTF8.GetByteCount(formItem));
				}
			}

			// Write final boundary in case of data >1
			byteArray = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--");
			stream.Write(byteArray, 0, Encoding.UTF8.GetByteCount("\r\n--" + boundary + "--"));
		}
		else
		{
			// A single entry is written without any boundary: file data and byte arrays as they
			// are, strings as UTF-8, and other values as JSON.
			foreach (var parameter in data)
			{
				if (parameter.Value is EncodedValues)
				{
					EncodedValues uploadFileData = (EncodedValues)parameter.Value;
					stream.Write(uploadFileData.GetBinaryData(), 0, uploadFileData.GetBinaryData().Length);

				}
				else if (parameter.Value is byte[])
				{
					stream.Write(parameter.Value as byte[], 0,
					(parameter.Value as byte[]).Length);
				}
				else
				{
					string tmp;
					if (!(parameter.Value is string))
					{
						tmp = SimpleJsonWriter.Serialize(parameter.Value);
					}
					else
					{
						tmp = (string)parameter.Value;
					}

					byteArray = Encoding.UTF8.GetBytes(tmp);
					stream.Write(byteArray, 0, Encoding.UTF8.GetByteCount(tmp));
				}
			}
		}

		stream.Position = 0;
		var tempBuffer = new byte[stream.Length];
		stream.Read(tempBuffer, 0, tempBuffer.Length);
		stream.Close();
		return tempBuffer;
	}

	private WebRequest CreateRequest(
		string url,
		string httpMethod,
		Dictionary<string, object> data,
		Dictionary<string, string> headers,
		string valueToWrite,
		string contentType)
	{
		var webRequest = WebRequest.Create(url);
		webRequest.Method = httpMethod;
		((HttpWebRequest)(webRequest)).UserAgent = StartupState.GetLabel();
		byte[] lbPostBuffer = null;

		// Example: two entries give multipart/form-data with a 32-hex-digit boundary from Guid
		// format N; one entry gives multipart/related; zero entries use contentType and set no
		// length.
		if (data.Count > 0)
		{
			if (data.Count > 1)
			{
				// Multipart request with a randomly generated boundary
				var boundary = Guid.NewGuid().ToString("N");
				webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

				lbPostBuffer = BuildRequestBody(data, boundary);
			}
			else
			{
				webRequest.ContentType = "multipart/related";
				lbPostBuffer = BuildRequestBody(data, string.Empty);
			}

			webRequest.ContentLength = lbPostBuffer.Length;
		}
		else
		{
			webRequest.ContentType = contentType;
		}

		foreach (var header in headers)
			webRequest.Headers.Add(header.Key, header.Value);

		foreach (var header in defaultHeaders)
			if (!headers.ContainsKey(header.Key))
				webRequest.Headers.Add(header.Key, header.Value);

		MemoryStream requestStream = null;

		try
		{
			// Any method other than the first table value must be one of three others to get a
			// body stream; anything else throws ApiException.
			if (httpMethod != StringTable.GetString2(-231296474))
			{
				if (httpMethod == StringTable.GetString2(-231298022)
					|| httpMethod == StringTable.GetString2(-231297811)
					|| httpMethod == StringTable.GetString2(-231297817))
				{
					requestStream = new MemoryStream();
					if (lbPostBuffer != null)
						requestStream.Write(
							lbPostBuffer, 0, lbPostBuffer.Length);

					// valueToWrite is appended after any form body in the same buffer.
					if (valueToWrite != null)
					{
						var swWebRequestStreamWriter = new StreamWriter(requestStream);
						swWebRequestStreamWriter.Write(valueToWrite);
						swWebRequestStreamWriter.Flush();
					}
				}
				else
				{
					throw new ApiException(

						"Invalid HTTP request method: " + httpMethod,
						ResultCodes.InternalFailure);
				}
			}

			// Handlers run after the body is buffered but before it is copied into the request
			// stream, and the buffer is disposed in every case.
			handlers.ForEach(p => p.CopyResponse(webRequest, requestStream));

			if (requestStream != null)
				using (Stream stream = webRequest.GetRequestStream())
					StreamCopier.CopyStream(requestStream, stream, 81920);

		}
		finally
		{
			if (requestStream != null)
				requestStream.Dispose();
		}

		return webRequest;
	}

	private T ReadResponse<T>(WebRequest request)
	where T : class
	{
		var result = this.GetResponse(request);
		var httpWebResponse = result
			as HttpWebResponse;

		Stream responseStream;
		string responseAsString;
		bool keepResponse = false;

		var tempBuffer = new MemoryStream();

		// The whole body is copied into memory first, so the handlers and the conversion below
		// read tempBuffer rather than the network.
		responseStream = httpWebResponse.GetResponseStream();
		if (responseStream != null) StreamCopier.CopyStream(responseStream, tempBuffer, 81920);

		try
		{
			handlers.ForEach(p =>
			{
				p.VerifyResponse(httpWebResponse, tempBuffer);
			});

			tempBuffer.Position = 0;

			// The response object is returned open only when T is HttpWebResponse; for Stream, the
			// rewound buffer is returned and the response is closed.
			if (typeof(T) == typeof(HttpWebResponse))
			{
				keepResponse = true;
				return httpWebResponse
					as T;
			}

			if (typeof(T) == typeof(Stream))
				return tempBuffer
					as T;

			else
			{
				// Other types decode the buffer as UTF-8, then return the text directly for string
				// or deserialize it as JSON.
				responseAsString = Encoding.UTF8.GetString(tempBuffer.ToArray());

				if (typeof(T) == typeof(string))
					return responseAsString
						as T;
				return JsonDeserializer.Deserialize(responseAsString, typeof(T))
					as T;
			}
		}
		catch (Exception)
		{
			// On failure the buffer is disposed and the exception rethrown; the finally block
			// still closes the response.
			tempBuffer.Dispose();
			throw;
		}
		finally
		{
			// The response is kept open only when it is itself returned to the caller.
			if (!keepResponse && result != null)
				result.Close();
		}
	}

	private WebResponse GetResponse(WebRequest request)
	{
		try
		{
			return request.GetResponse();
		}
		catch (WebException exception)
		{
			// A WebException that carries a response, such as an HTTP error status, is returned so
			// ReadResponse's handlers still see it; without a response it is rethrown.
			if (exception.Response != null)
				return exception.Response;
			else throw;
		}
	}
}
