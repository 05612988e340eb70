/*
 * Indexed string table giving a name, value and key by position, plus lookups by integer or by
 * string.
 */
#nullable disable
internal interface IStringLookup
{
  int GetCount();

  string GetNameAt(int p0);

  string GetValueAt(int p0);

  string GetKeyAt(int p0);

  string Lookup(int p0);

  string Lookup(string p0);
}
