/// <summary>
/// Stream filter that filters between an input and an output stream or wraps an input, with a
/// reversibility flag.
/// </summary>
internal interface IStreamFilter {
  CodecKind GetOptions();
  void Filter(System.IO.Stream input, System.IO.Stream output, int length, object[] parameters);
  System.IO.Stream Wrap(System.IO.Stream input, int length, object[] parameters);
  bool IsReversible();
}
