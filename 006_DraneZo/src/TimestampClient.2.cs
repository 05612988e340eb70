/*
 * Obtains a timestamp token over HTTP. RequestTimestamp builds a request from the hash and bytes
 * with a 10-byte random nonce, SendRequest posts its raw encoding to the configured server URL and
 * wraps the response bytes in a TimestampToken, and the request view is then passed to the token
 * through greu.
 */
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using DraneZo;

internal sealed class TimestampClient
{
	private readonly TimestampSettings settings;

	internal TimestampClient(TimestampSettings timestampSettings)
	{
		settings = timestampSettings;
	}

	internal TimestampToken RequestTimestamp(byte[] bytes, string hash)
	{
		if (bytes == null)
		{
			throw new DerDecodeException(StringTable5.Lookup(-844312315));
		}
		TimestampRequest request = new TimestampRequest();
		request.crqu(true);
		byte[] array = GenerateNonce(10);
		CertificateView view = request.crqw(hash, bytes, array);
		try
		{
			TimestampToken token = SendRequest(view.GetRawData());
			token.greu(view);
			return token;
		}
		catch (SecurityException)
		{
			throw new PdfException(StringTable5.Lookup(-844314282));
		}
	}

	private static byte[] GenerateNonce(int n)
	{
		byte[] array = new byte[n];
		using (RandomNumberGenerator val = RandomNumberGenerator.Create())
		{
			val.GetBytes(array);
		}
		return array;
	}

	private TimestampToken SendRequest(byte[] data)
	{
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(settings.ServerUrl);
		request.Method = StringTable5.Lookup(-845109643);
		request.ContentType = StringTable5.Lookup(-844312277);
		// The extra header is added only for non-null, non-empty credentials, which are sent
		// Base64-encoded from their ASCII bytes.
		if (settings.BasicAuthCredentials != null && settings.BasicAuthCredentials != string.Empty)
		{
			request.Headers.Add(StringTable5.Lookup(-844312119), string.Format(StringTable5.Lookup(-844758426), StringTable5.Lookup(-844312091), Convert.ToBase64String(Encoding.ASCII.GetBytes(settings.BasicAuthCredentials))));
		}
		// ContentLength must be set before GetRequestStream, after which HttpWebRequest rejects
		// changes to it.
		request.ContentLength = data.Length;
		using (Stream stream = request.GetRequestStream())
		{
			stream.Write(data, 0, data.Length);
			stream.Close();
			using (HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse())
			{
				using (Stream stream2 = httpWebResponse.GetResponseStream())
				{
					MemoryStream memoryStream = new MemoryStream();
					try
					{
						byte[] array = new byte[16384];
						int num;
						// Reads in 16 KB chunks until Read returns 0, then builds the token before
						// the memory stream is disposed.
						while ((num = stream2.Read(array, 0, array.Length)) > 0)
						{
							memoryStream.Write(array, 0, num);
						}
						return new TimestampToken(memoryStream);
					}
					finally
					{
						((IDisposable)memoryStream)?.Dispose();
					}
				}
			}
		}
	}
}
