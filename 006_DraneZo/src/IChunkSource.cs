/*
 * Declares a resettable, named source with block and whole-buffer reads returning counts.
 */
#nullable disable
internal interface IChunkSource
{
  void Reset();

  string GetName();

  int ReadBlock(byte[] buffer, int count);

  int ReadFully(byte[] buffer);
}
