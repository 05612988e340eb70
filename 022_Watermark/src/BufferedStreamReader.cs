internal sealed partial class BufferedStreamReader : ReaderBase, System.IDisposable
{
  private DisposableSession session;
  private byte[] buffer;
  private readonly int firstValue;
  private readonly int secondValue;

  /// <summary>
  /// Rejects a null session and a write-only one before storing anything. It sizes the buffer from
  /// the session, then calls ReadFirstValue and ReadSecondValue once each, in that order, and keeps
  /// their results for the reader's lifetime.
  /// </summary>
  public BufferedStreamReader(DisposableSession session)
  {
    if (session == null)
    {
      throw new System.ArgumentNullException();
    }

    if (session.IsWriteOnly())
    {
      throw new System.NotSupportedException();
    }

    this.session = session;
    buffer = new byte[session.GetBufferSize()];
    firstValue = ReadFirstValue();
    secondValue = ReadSecondValue();
  }

  public void Dispose()
  {
    if (session != null)
    {
      session.Dispose();

      // Clearing the field makes a second Dispose call skip the session instead of disposing it
      // again.
      session = null;
    }
  }
}
