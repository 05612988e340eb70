/*
 * Holds a stream together with ReaderOptions, either by wrapping a caller's stream or by fetching
 * one over HTTP from a source. Only the HTTP constructor marks the stream as owned, and Dispose
 * closes the stream only in that case, leaving caller streams open.
 */
using System;

internal sealed class RemoteStreamReader : IDisposable
{
	private bool m_ownsStream;
	private System.IO.Stream m_stream;
	private ReaderOptions m_options;

	public RemoteStreamReader(System.IO.Stream stream, ReaderOptions options)
	{
		this.SetStream(stream);
		this.SetOptions(options);
		this.SetOwningStream(false);
	}

	/// <summary>
	/// Sends a request built from the source and keeps the response content stream. A failed
	/// response is passed to CssSetterGuard.Fail along with the request's URI. Options and
	/// ownership are set after the request scope ends.
	/// </summary>
	public RemoteStreamReader(Alignment source, ReaderOptions options)
	{
		using (HttpRequest request = RequestFactory.Create(source))
		{
			HttpSession session = new HttpSession(options);
			try
			{
				ClientHandler handler = new ClientHandler(session);
				try
				{
					using (HttpResponse response = session.Network.Send(request))
					{
						if (!response.IsSuccess())
						{
							CssSetterGuard.Fail(StringTable.GetString(-1036958025), new object[] { request.GetUri().Href });
						}

						this.SetStream(response.GetContent().ReadAsStream());
					}
				}
				finally
				{
					((IDisposable)handler).Dispose();
				}
			}
			finally
			{
				((IDisposable)session).Dispose();
			}
		}

		this.SetOptions(options);
		this.SetOwningStream(true);
	}

	internal bool IsOwningStream()
	{
		return m_ownsStream;
	}

	private void SetOwningStream(bool value)
	{
		m_ownsStream = value;
	}

	internal System.IO.Stream GetStream()
	{
		return m_stream;
	}

	private void SetStream(System.IO.Stream value)
	{
		m_stream = value;
	}

	public ReaderOptions GetOptions()
	{
		return m_options;
	}

	private void SetOptions(ReaderOptions value)
	{
		m_options = value;
	}

	public void Dispose()
	{
		// A null stream is skipped, so disposing a reader that has no stream does nothing.
		if (IsOwningStream() && GetStream() != null)
		{
			GetStream().Dispose();
		}
	}
}
