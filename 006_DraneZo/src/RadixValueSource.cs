/// <summary>
/// Reads one integer from its stream through ReadScaledInt with 16, reports a fixed length of 2,
/// and returns that integer.
/// </summary>
internal sealed class RadixValueSource : StreamContainer
{
  private int tocEntryPageNumberHeight;

  public override void WriteContent()
  {
    tocEntryPageNumberHeight = BinaryDataReader2.ReadScaledInt(GetStream(), 16);
  }

  public override int GetLength()
  {
    return 2;
  }

  public int GetValue()
  {
    RadixValueSource elem = this;
    return elem.tocEntryPageNumberHeight;
  }
}
