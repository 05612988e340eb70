/*
 * Implements ILogger2 by forwarding each call to a log sink that LoggerFactory creates from the
 * collector given to the constructor. The sink is built on the first log call, cached, and reused
 * by every later call.
 */
using System;

internal sealed class LoggerAdapter : ILogger2
{
	private IResourceCollector m_collector;
	private ILogSink2 m_sink;

	public LoggerAdapter(IResourceCollector collector)
	{
		m_collector = collector;
	}

	/// <summary>
	/// Creates the sink on first use and caches it in m_sink. If the factory returns null, the next
	/// call tries Create again.
	/// </summary>
	private ILogSink2 GetSink()
	{
		if (m_sink == null)
		{
			m_sink = LoggerFactory.Create(m_collector);
		}

		return m_sink;
	}

	public void LogEvent(object source, LogMarker start, LogMarker end)
	{
		this.GetSink().LogEvent(source, start, end);
	}

	public void LogError(object source, string message, System.Exception exception)
	{
		this.GetSink().LogError(source, message, exception);
	}

	/// <summary>
	/// LogChar maps onto the sink's LogCharacter method and passes the arguments through unchanged.
	/// </summary>
	public void LogChar(object source, char character, string context)
	{
		this.GetSink().LogCharacter(source, character, context);
	}

	public void LogMessage(object source, string message)
	{
		this.GetSink().LogMessage(source, message);
	}

	public void LogWarning(object source, string message)
	{
		this.GetSink().LogWarning(source, message);
	}
}
