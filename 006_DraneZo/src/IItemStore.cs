/*
 * Stores and fetches IFormat items by int key; SetItem also takes a bool flag.
 */
using System.IO.Compression;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

#nullable disable
internal interface IItemStore
{
  void SetItem(int p0, IFormat p1, bool p2);

  IFormat GetItem(int p0);
}
