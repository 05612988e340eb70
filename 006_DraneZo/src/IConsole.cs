/*
 * Scriptable Console surface; the tags log, warn and error label its three object-array methods in
 * that order.
 */
#nullable disable
[Scriptable]
[Tag("Console")]
internal interface IConsole
{
  [Tag("log")]
  void WriteLog(object[] p0);

  [Tag("warn")]
  void WriteInfo(object[] p0);

  [Tag("error")]
  void WriteWarning(object[] p0);
}
