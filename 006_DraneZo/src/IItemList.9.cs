/*
 * Takes a kfa source, two IContentStream lists and an int capacity; only the capacity can be read
 * back.
 */
using System.Collections.Generic;

internal interface IItemList
{
  void SetSource(kfa source);

  void SetStreams(List<IContentStream> streams);

  void SetExtraStreams(List<IContentStream> streams);

  int GetCapacity();

  void SetCapacity(int capacity);
}
