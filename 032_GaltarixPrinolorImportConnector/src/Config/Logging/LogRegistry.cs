namespace Galtarix.PRINOLOR.ImportConnector.Config.Logging
{
    /// <summary>
    /// Hands out the connector's loggers: the file logger (over the common logger) and the event
    /// log logger for coded events.
    /// </summary>
    public static class LogRegistry
    {
        private static ILogger _logger;
        private static ILogger _loggerEx;
        private static readonly object _lock = new object();

        public static ILogger GetLoggerInstance()
        {
            lock (_lock)
            {
                if (_logger == null)
                {
                    _logger = new Logger();
                }
                return _logger;
            }
        }

        public static ILogger GetLoggerInstanceEx()
        {
            lock (_lock)
            {
                if (_loggerEx == null)
                {
                    _loggerEx = new EventLogLogger();
                }
                return _loggerEx;
            }
        }
    }
}
