/// <summary>
/// Receives log messages at five levels: info and warning carry a detail string, while error, fatal
/// and debug carry an exception.
/// </summary>
internal interface ILogSink : xzj { void LogInfo(object sender, string message, string details); void LogWarning(object sender, string message, string details); void LogError(object sender, string message, System.Exception exception); void LogFatal(object sender, string message, System.Exception exception); void LogDebug(object sender, string message, System.Exception exception); }
