/// <summary>
/// Holds a raw byte array in a single public field.
/// </summary>
internal sealed class ImageData3
{
  public byte[] Data;
}
