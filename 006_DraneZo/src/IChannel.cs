/// <summary>
/// Contract for a named channel that reports open, read-only, read and write state, accepts
/// progress handlers, writes through the BeginWrite/EndWrite async pattern, writes PDF object lists
/// or into a byte writer, gives operators by index and clones itself.
/// </summary>
internal interface IChannel {
  ngl GetKind();
  string GetName();
  bool IsOpen();
  bool IsReadOnly();
  void AddProgressHandler(ProgressHandler handler);
  void RemoveProgressHandler(ProgressHandler handler);
  System.IAsyncResult BeginWrite(gle request);
  void EndWrite(gle request);
  void Flush();
  void WriteObjects(System.Collections.Generic.List<IPdfObject> objects);
  void WriteTo(IByteWriter writer);
  bool CanRead();
  bool CanWrite();
  DraneZo.Operator GetOperator(int index);
  IChannel Clone();
}
