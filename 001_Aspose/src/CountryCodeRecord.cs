/*
 * Builds a 4-byte record with tag 140: bytes 0–1 hold the interface country code and bytes 2–3 the
 * system country code, each a ushort written in BitConverter's machine byte order. A CountryCode
 * left at its default value is derived from the current culture, and for the system code also from
 * the current region.
 */
using System.Globalization;
internal sealed class CountryCodeRecord : TaggedBlock
{
  public CountryCodeRecord(Aspose.Cells.CountryCode interfaceCountry, Aspose.Cells.CountryCode systemCountry)
  {
    this.SetTag((short) 140);
    this.SetSize((short) 4);
    this.Data = new byte[4];
    // The culture is looked up at most once and shared by both codes.
    CultureInfo cultureInfo = (CultureInfo) null;
    ushort code;
    if (interfaceCountry == default(Aspose.Cells.CountryCode))
    {
      cultureInfo = CultureInfo.CurrentCulture;
      code = this.GetCountryFromLanguage(cultureInfo);
    }
    else
      code = (ushort) interfaceCountry;
    System.Array.Copy((System.Array) System.BitConverter.GetBytes(code), (System.Array) this.Data, 2);
    if (systemCountry == default(Aspose.Cells.CountryCode))
    {
      if (cultureInfo == null)
        cultureInfo = CultureInfo.CurrentCulture;
      code = this.GetCountryFromRegion(RegionInfo.CurrentRegion, cultureInfo);
    }
    else
      code = (ushort) systemCountry;
    System.Array.Copy((System.Array) System.BitConverter.GetBytes(code), 0, (System.Array) this.Data, 2, 2);
  }

  private ushort GetCountryFromRegion(RegionInfo region, CultureInfo culture)
  {
    try
    {
      // Region "CHN" gives 32; any other region, or an exception while reading the region, falls
      // back to the mapping by language.
      return region.ThreeLetterISORegionName == "CHN" ? (ushort) 32 : this.GetCountryFromLanguage(culture);
    }
    catch
    {
      return this.GetCountryFromLanguage(culture);
    }
  }

  private ushort GetCountryFromLanguage(CultureInfo culture)
  {
    // "deu" maps to 49, the other compared names map to 34 or 33, and any unmatched language gives
    // 1.
    string language = culture.ThreeLetterISOLanguageName;
    if (language == StringTable.xjd(-301179756))
      return 34;
    if (language == "deu")
      return 49;
    if (language == StringTable.xjd(-301179656) || language == StringTable.xjd(-301179658) || language == StringTable.xjd(-301179668) || language == StringTable.xjd(-301179686))
      return 33;
    return 1;
  }
}
