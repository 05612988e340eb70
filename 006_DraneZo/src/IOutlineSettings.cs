/// <summary>
/// COM-visible settings with title, subject and keywords strings, a qaz mode, an amx items
/// collection and an enabled flag; everything but the items can be set.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IOutlineSettings {
  string GetTitle();
  void SetTitle(string title);
  string GetSubject();
  void SetSubject(string subject);
  string GetKeywords();
  void SetKeywords(string keywords);
  qaz GetMode();
  void SetMode(qaz mode);
  amx GetItems();
  bool IsEnabled();
  void SetEnabled(bool enabled);
}
