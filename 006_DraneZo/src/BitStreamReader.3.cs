/// <summary>
/// Advances the bitk cursor through bitq and returns the next element, or -1 once the cursor sits
/// on index bitn - 1.
/// </summary>
internal sealed class BitStreamReader : BitReaderBase
{
  public override int __ndc5fffd28a25576aeed5773d()
  {
    if (this.bitk == this.bitn - 1)
      return -1;
    ++this.bitk;
    return this.bitq[this.bitk];
  }
}
