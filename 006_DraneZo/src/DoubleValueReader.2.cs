/// <summary>
/// Reads one double from fydq() with FloatDecoder, picking haln or halo and a width of 32 or 64
/// from the format fydp().fwrd() reports. Any other format leaves the previous value, which Value()
/// returns.
/// </summary>
internal sealed class DoubleValueReader : ValueReaderBase
{
  private double value;

  public override void ReadValue()
  {
    if (fydp().fwrd() == FloatFormat.InterChange)
    {
      value = FloatDecoder.haln(this.fydq(), 32);
    }
    else if (this.fydp().fwrd() == FloatFormat.Linear)
    {
      value = FloatDecoder.haln(fydq(), 64);
    }
    else if (fydp().fwrd() == FloatFormat.Bit16)
    {
      value = FloatDecoder.halo(this.fydq(), 32);
    }
    else if (fydp().fwrd() == FloatFormat.Ascii)
    {
      value = FloatDecoder.halo(fydq(), 64);
    }
  }

  public double Value()
  {
    double myResult = this.value;

    return myResult;
  }
}
