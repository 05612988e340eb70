/// <summary>
/// Indexed string buffer that supports get, set, append and truncate by index or length, with an
/// Entry-named indexer and export of its contents as bytes.
/// </summary>
internal interface IStringBuffer
{
  string GetStringAt(int index);
  void SetStringAt(string value, int index);
  void Append(string value);
  void Truncate(int length);
  [System.Runtime.CompilerServices.IndexerName("Entry")]
  string this[int index]
  {
    get;
    set;
  }
  byte[] GetBytes();
}
