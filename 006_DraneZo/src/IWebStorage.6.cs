/*
 * Script-visible store of string keys and values with get, set, remove and clear. Entries are
 * reached by position through key and counted by length.
 */
using System.Runtime.InteropServices;

#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[Scriptable]
[SvgElement("Storage")]
[ElementKind(ApiLevel.Code)]
internal interface IWebStorage
{
  [SvgElement("length")]
  long Length { get; }

  /// <summary>
  /// Under Web Storage, valid positions run from 0 to Length minus 1, so a store of 3 entries
  /// accepts 0, 1 and 2.
  /// </summary>
  [SvgElement("key")]
  string Key(long index);

  [SvgElement("getItem")]
  string GetItem(string key);

  [SvgElement("setItem")]
  void SetItem(string key, string value);

  [SvgElement("removeItem")]
  void RemoveItem(string key);

  [SvgElement("clear")]
  void Clear();
}
