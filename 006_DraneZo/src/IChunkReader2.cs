/// <summary>
/// Reads the text of a span as chunks, returned as an array of int arrays, with or without a limit.
/// HasChunks reports whether chunks are available.
/// </summary>
internal interface IChunkReader2
{
  bool HasChunks();
  int[][] ReadChunks(ITextSpan span, string text, string language, int limit);
  int[][] ReadChunks(ITextSpan span, string text, string language);
}
