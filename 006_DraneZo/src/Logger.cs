/*
 * Forwards log text to the validation sink that the platform returns on each call. Messages,
 * exceptions and errors are formatted and written only when the sink reports IsDenied. Warnings
 * are passed on unchanged only when it reports IsAllowed.
 */
using System;

internal sealed class Logger : ILogger2
{
	private IValidationSink GetSink()
	{
		return Platform2.fkkd().fkkg().__n6fd0fc3a094f90adce1a8832();
	}

	public void LogMessage(string message)
	{
		if (GetSink().IsDenied())
		{
			GetSink().__n02efef348de34249c3862d62(string.Format(StringDecoder2.GetString(1580593662), message));
		}
	}

	public void LogException(string message, Exception ex)
	{
		if (GetSink().IsDenied())
		{
			GetSink().Allow(string.Format(StringDecoder2.GetString(1580593561), message, ex.ToString()));
		}
	}

	public void LogError(Exception ex)
	{
		if (GetSink().IsDenied())
		{
			GetSink().Allow(string.Format(StringDecoder2.GetString(1580593226), ex.ToString()));
		}
	}

	public void LogWarning(string message)
	{
		if (GetSink().IsAllowed())
		{
			GetSink().Allow(message);
		}
	}
}
