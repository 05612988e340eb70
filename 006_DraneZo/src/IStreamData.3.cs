/*
 * Wraps a MemoryStream with an int index list and a compressed flag.
 */
using System.Collections.Generic;
using System.IO;
internal interface IStreamData
{
  MemoryStream GetStream();

  List<int> GetIndices();

  bool IsCompressed();

  void SetCompressed(bool value);
}
