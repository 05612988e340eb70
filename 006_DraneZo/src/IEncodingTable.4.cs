/*
 * Two-way mapping between uint codes and strings; some overloads take an explicit length, and
 * GetLength reports the length for a code.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IEncodingTable
{
  int GetLength(uint code);

  string GetString(uint code, int length);

  string GetString(uint code);

  uint GetCode(string value, int length);

  int GetIndex(string value);

  uint GetCode(string value);
}
