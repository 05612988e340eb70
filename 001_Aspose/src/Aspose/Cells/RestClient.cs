/*
 * Sends HTTP requests built from a parameter dictionary, headers and optional text content, and
 * reads back typed results. CreateRequest picks a content type from the parameter count, has
 * BuildBody serialize the parameters, buffers the body, passes request and body to every
 * IWebTransport in processors, then copies the body to the request stream. ReadResponse gets the
 * response through GetResponse, buffers it, lets each transport see it, and converts it to the
 * requested type. The transport list is the caller's own list, held by reference.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Aspose.Cells
{
	internal sealed class RestClient
	{
		public RestClient(List<IWebTransport> transports)
		{
			processors = transports;
		}

		/// <summary>
		/// With two or more parameters, writes each as a part whose header names the boundary and
		/// key, joined by a fixed separator and closed by a trailer with the boundary; with one,
		/// writes only its raw value, so a single byte[] entry yields exactly those bytes.
		/// </summary>
		private static byte[] BuildBody(Dictionary<string, object> parameters, string boundary)
		{
			Stream buffer = new MemoryStream();
			bool separatorNeeded = false;
			if (parameters.Count > 1)
			{
				foreach (KeyValuePair<string, object> keyValuePair in parameters)
				{
					if (separatorNeeded)
					{
						buffer.Write(Encoding.UTF8.GetBytes(StringTable.Get(-301352363)), 0, Encoding.UTF8.GetByteCount(StringTable.Get(-301352363)));
					}
					separatorNeeded = true;
					// Record parts put the record's link in the part header and append its data
					// unencoded; every other value here, strings included, is JSON-encoded.
					if (keyValuePair.Value is ContentRecord)
					{
						ContentRecord record = (ContentRecord)keyValuePair.Value;
						string text = string.Format(StringTable.Get(-301934980), boundary, keyValuePair.Key, record.GetLink());
						buffer.Write(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
						buffer.Write(record.GetData(), 0, record.GetData().Length);
					}
					else
					{
						string text2 = ValueFormatter2.ToJson(keyValuePair.Value);
						string text3 = string.Format(StringTable.Get(-301934691), boundary, keyValuePair.Key, text2);
						buffer.Write(Encoding.UTF8.GetBytes(text3), 0, Encoding.UTF8.GetByteCount(text3));
					}
				}
				string text4 = StringTable.Get(-301934626) + boundary + StringTable.Get(-301934645);
				buffer.Write(Encoding.UTF8.GetBytes(text4), 0, Encoding.UTF8.GetByteCount(text4));
			}
			else
			{
				foreach (KeyValuePair<string, object> keyValuePair2 in parameters)
				{
					if (keyValuePair2.Value is ContentRecord)
					{
						ContentRecord record2 = (ContentRecord)keyValuePair2.Value;
						buffer.Write(record2.GetData(), 0, record2.GetData().Length);
					}
					else if (keyValuePair2.Value is byte[])
					{
						buffer.Write(keyValuePair2.Value as byte[], 0, (keyValuePair2.Value as byte[]).Length);
					}
					else
					{
						string text5 = null;
						// Only this single-parameter branch writes a string as-is in UTF-8.
						if (!(keyValuePair2.Value is string))
						{
							text5 = ValueFormatter2.ToJson(keyValuePair2.Value);
						}
						else
						{
							text5 = (string)keyValuePair2.Value;
						}
						buffer.Write(Encoding.UTF8.GetBytes(text5), 0, Encoding.UTF8.GetByteCount(text5));
					}
				}
			}
			buffer.Position = 0L;
			byte[] array = new byte[buffer.Length];
			buffer.Read(array, 0, array.Length);
			buffer.Close();
			return array;
		}

		private WebRequest CreateRequest(string url, string method, Dictionary<string, object> parameters, Dictionary<string, string> headers, string content, string contentType)
		{
			WebRequest request = WebRequest.Create(url);
			request.Method = method;
			((HttpWebRequest)request).UserAgent = BuildInfo.BuildLabel();
			byte[] array = null;
			// With any parameters the contentType argument is ignored and ContentLength comes from
			// the built body.
			if (parameters.Count > 0)
			{
				if (parameters.Count > 1)
				{
					// One fresh Guid per request is used both in the content type and by
					// BuildBody, so both name the same boundary.
					string text = Guid.NewGuid().ToString(StringTable.Get(-301452372));
					request.ContentType = StringTable.Get(-301934656) + text;
					array = BuildBody(parameters, text);
				}
				else
				{
					request.ContentType = StringTable.Get(-301934821);
					array = BuildBody(parameters, string.Empty);
				}
				request.ContentLength = (long)array.Length;
			}
			else
			{
				request.ContentType = contentType;
			}
			foreach (var keyValuePair in headers)
			{
				request.Headers.Add(keyValuePair.Key, keyValuePair.Value);
			}
			// A default header is added only when the caller gave none with that key.
			foreach (var keyValuePair2 in defaultHeaders)
			{
				if (!headers.ContainsKey(keyValuePair2.Key))
				{
					request.Headers.Add(keyValuePair2.Key, keyValuePair2.Value);
				}
			}
			MemoryStream stream = null;
			try
			{
				// The method compared first sends no body and leaves stream null; three others get
				// a body of parameters followed by content; any other method throws before
				// anything is sent.
				if (method != StringTable.Get(-301933263))
				{
					if (method != StringTable.Get(-301934847) && method != StringTable.Get(-301934722) && method != StringTable.Get(-301934732))
					{
						throw new UnsupportedMethodException(StringTable.Get(-301934745) + method, HttpResults.NotSupported);
					}
					stream = new MemoryStream();
					if (array != null)
					{
						stream.Write(array, 0, array.Length);
					}
					if (content != null)
					{
						new StreamWriter(stream)
						{
							AutoFlush = true
						}.Write(content);
					}
				}
				// Transports see the request and buffered body before the request stream is
				// opened; the buffer is disposed in finally either way.
				processors.ForEach(delegate(IWebTransport transport)
				{
					transport.Send(request, stream);
				});
				if (stream != null)
				{
					using (Stream requestStream = request.GetRequestStream())
					{
						StreamCopier.CopyStream(stream, requestStream, 81920);
					}
				}
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
			return request;
		}

		/// <summary>
		/// HttpWebResponse is returned open for the caller to close; Stream returns the buffered
		/// body rewound; string returns its UTF-8 text; other types are deserialized from that text
		/// as JSON, giving null if the result is not T.
		/// </summary>
		private T ReadResponse<T>(WebRequest request) where T : class
		{
			T result;
			WebResponse webResponse = this.GetResponse(request);
			try
			{
				HttpWebResponse response = webResponse as HttpWebResponse;
				using (Stream responseStream = response.GetResponseStream())
				{
					MemoryStream body = new MemoryStream();
					if (responseStream != null)
					{
						StreamCopier.CopyStream(responseStream, body, 81920);
					}
					try
					{
						processors.ForEach(delegate(IWebTransport transport)
						{
							transport.Receive(response, body);
						});
						body.Position = 0L;
						if (typeof(T) == typeof(HttpWebResponse))
						{
							result = (T)((object)response);
						}
						else if (typeof(T) == typeof(Stream))
						{
							result = (T)((object)body);
						}
						else
						{
							string @string = Encoding.UTF8.GetString(body.ToArray());
							if (typeof(T) == typeof(string))
							{
								result = (T)((object)@string);
							}
							else
							{
								result = JsonSerializer.Deserialize(@string, typeof(T)) as T;
							}
						}
					}
					catch (Exception)
					{
						body.Dispose();
						throw;
					}
				}
			}
			finally
			{
				if (typeof(T) != typeof(HttpWebResponse))
				{
					webResponse.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Error statuses raise WebException; returning its attached response lets ReadResponse
		/// read error bodies like normal ones, and only failures without a response propagate.
		/// </summary>
		private WebResponse GetResponse(WebRequest request)
		{
			try
			{
				return request.GetResponse();
			}
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					return ex.Response;
				}
				throw;
			}
		}

		private readonly List<IWebTransport> processors;

		private readonly Dictionary<string, string> defaultHeaders = new Dictionary<string, string>();
	}
}
