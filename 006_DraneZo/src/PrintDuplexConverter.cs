/*
 * Maps the three duplex modes to fixed strings and back, with Simplex as the fallback in both
 * directions.
 */
using DraneZo;

internal sealed class PrintDuplexConverter
{
  public static string ToDuplexString(PrintDuplex duplex)
  {
    switch (duplex)
    {
      case PrintDuplex.Simplex:
        return StringTable5.Lookup(-844447803);
      case PrintDuplex.DuplexFlipShortEdge:
        return StringTable5.Lookup(-844447785);
      case PrintDuplex.DuplexFlipLongEdge:
        return StringTable5.Lookup(-844447763);
      // Any value outside the three named cases writes the Simplex string.
      default:
        return StringTable5.Lookup(-844447803);
    }
  }

  public static PrintDuplex ParseDuplex(string text)
  {
    if (text == StringTable5.Lookup(-844447803))
      return PrintDuplex.Simplex;
    if (text == StringTable5.Lookup(-844447785))
      return PrintDuplex.DuplexFlipShortEdge;
    // Matching uses exact, case-sensitive equality; null or unknown text yields Simplex.
    return text == StringTable5.Lookup(-844447763) ? PrintDuplex.DuplexFlipLongEdge : PrintDuplex.Simplex;
  }
}
