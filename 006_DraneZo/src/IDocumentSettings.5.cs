/*
 * Read-write settings entry with a name, value and description, a qqm handler and an enabled flag.
 * Its itg filter can be read but not set.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IDocumentSettings
{
  string GetName();

  void SetName(string name);

  string GetValue();

  void SetValue(string value);

  string GetDescription();

  void SetDescription(string description);

  qqm GetHandler();

  void SetHandler(qqm handler);

  itg GetFilter();

  bool IsEnabled();

  void SetEnabled(bool enabled);
}
