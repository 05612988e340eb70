/// <summary>
/// Holds one byte array reference and returns or replaces it exactly as given.
/// </summary>
internal sealed class ByteArrayHolder
{
  private byte[] data;

  public byte[] GetData()
  {
    return this.data;
  }

  public void SetData(byte[] value)
  {
    this.data = value;
  }
}
