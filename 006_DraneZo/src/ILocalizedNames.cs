/// <summary>
/// Index-addressed name list with count, key, value, title and display-name lookups.
/// </summary>
internal interface ILocalizedNames
{
  int GetCount();

  string GetKeyAt(int srcIdx);

  string GetValueAt(int idx);

  string GetTitleAt(int idx);

  string GetDisplayName(int idx);

  string GetDisplayName(string targetFileName);
}
