/// <summary>
/// Sink that exposes its MemoryStream and a list of integer offsets, plus a full flag set through
/// SetFull.
/// </summary>
internal interface IBufferSink {
  System.IO.MemoryStream GetStream();
  System.Collections.Generic.List<int> GetOffsets();
  bool IsFull();
  void SetFull(bool full);
}
