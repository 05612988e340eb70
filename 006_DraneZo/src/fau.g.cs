internal sealed partial class LoggerAdapter : Logger2
{
	public LoggerAdapter(Microsoft.Extensions.Logging.ILogger logger)
	{
		foua = logger;
	}

	static LoggerAdapter()
	{
		foub = new System.Collections.Generic.Dictionary<EventKey, Microsoft.Extensions.Logging.EventId>();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] private static Microsoft.Extensions.Logging.LogLevel ToLogLevel(LogContext logLevel)
	{
		return (logLevel switch
		{
			LogContext.eacg => Microsoft.Extensions.Logging.LogLevel.Critical,
			LogContext.each => Microsoft.Extensions.Logging.LogLevel.Debug,
			LogContext.eaci => Microsoft.Extensions.Logging.LogLevel.Error,
			LogContext.eacj => Microsoft.Extensions.Logging.LogLevel.Information,
			LogContext.eack => Microsoft.Extensions.Logging.LogLevel.None,
			LogContext.eacl => Microsoft.Extensions.Logging.LogLevel.Trace,
			LogContext.eacm => Microsoft.Extensions.Logging.LogLevel.Warning,
			_ => Microsoft.Extensions.Logging.LogLevel.Critical
		});
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] private static Microsoft.Extensions.Logging.EventId ToEventId(EventKey eventKey)
	{
		var cache = foub;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(cache, ref lockTaken);
			{
				if (false == foub.ContainsKey(eventKey))
				{
					var eventId = new Microsoft.Extensions.Logging.EventId(eventKey.dsva(), eventKey.dsvb());
					foub.Add(eventKey, eventId);
					return eventId;
				}
				return foub[eventKey];
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(cache);
			}
		}
	}

	public override void Log(LogContext logLevel, EventKey eventKey, System.Exception exception, string message, params object[] args)
	{
		Microsoft.Extensions.Logging.LoggerExtensions.Log(foua, ToLogLevel(logLevel), ToEventId(eventKey), exception, message, args);
	}

	public override bool __n508c4af8df2facbe7bbf977f(LogContext logLevel)
	{
		return foua.IsEnabled(ToLogLevel(logLevel));
	}
}
