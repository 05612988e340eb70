/*
 * Script-facing console whose Log takes an array of values; it is exposed under the names Console
 * and log.
 */
#nullable disable
#pragma warning disable CS1591
[Scriptable]
[SvgElement("Console")]
internal interface IConsole
{
  [SvgElement("log")]
  void Log(object[] values);
}
