/// <summary>
/// Timer host exposed to script: setTimeout and setInterval take a callback object, an int delay
/// and extra arguments, and return an int id that clearTimeout or clearInterval then takes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IHistoryHost
{
  [DomName("setTimeout")]
  int SetTimeout(
    object p0,
    int p1,
    object[] p2);

  [DomName("clearTimeout")]
  void ClearTimeout(int p0);

  [DomName("setInterval")]
  int SetInterval(
    object p0,
    int p1,
    object[] p2);

  [DomName("clearInterval")]
  void ClearInterval(int p0);
}
