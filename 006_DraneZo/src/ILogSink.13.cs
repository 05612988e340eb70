/*
 * One-method sink that accepts log messages as plain strings.
 */
#nullable disable
internal interface ILogSink
{
  void Log(string p0);
}
