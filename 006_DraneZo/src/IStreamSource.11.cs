/// <summary>
/// Disposable document node giving object reads, positional byte reads into a buffer, box and
/// border data, and separate input and output streams.
/// </summary>
internal interface IStreamSource : IDocumentNode, System.IDisposable {
  int GetCount();
  System.Collections.Generic.List<IBoxState> GetBoxes();
  BorderStyle2 GetBorder();
  IPdfObject ReadObject();
  int Read(byte[] buffer, int offset, int count, int position);
  IPdfObject ReadObject(long offset, System.IO.SeekOrigin origin);
  System.IO.Stream GetInputStream();
  System.IO.Stream GetOutputStream();
}
