/// <summary>
/// Stream compressor. Compress writes input to output at a level with extra options, Decompress
/// returns a stream, and IsCompressed reports state.
/// </summary>
internal interface ICompressionStream {
  ObjectKind GetOptions();
  void Compress(System.IO.Stream input, System.IO.Stream output, int level, object[] options);
  System.IO.Stream Decompress(System.IO.Stream input, int level, object[] options);
  bool IsCompressed();
}
