/*
 * Memory stream paired with an int index list and a modified flag.
 */
using System.Collections.Generic;
using System.IO;


internal interface IIndexedBuffer
{
  MemoryStream GetStream();

  List<int> GetIndices();

  bool IsModified();

  void SetModified(bool p0);
}
