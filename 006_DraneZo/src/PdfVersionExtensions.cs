/*
 * Maps each PdfVersion from 1.0 to 2.0 to its version string from StringDecoder2, with one case
 * per enum member.
 */
using DraneZo;
using System;

#nullable disable
internal static class PdfVersionExtensions
{
  internal static string ToVersionString(this PdfVersion docPdfVersion)
  {
    switch (docPdfVersion)
    {
      case PdfVersion.v_1_0:
        return StringDecoder2.GetString(1580670058);
      case PdfVersion.v_1_1:
        return StringDecoder2.GetString(1580466497);
      case PdfVersion.v_1_2:
        return StringDecoder2.GetString(1581072409);
      case PdfVersion.v_1_3:
        return StringDecoder2.GetString(1580953970);
      case PdfVersion.v_1_4:
        return StringDecoder2.GetString(1580943116);
      case PdfVersion.v_1_5:
        return StringDecoder2.GetString(1580205927);
      case PdfVersion.v_1_6:
        return StringDecoder2.GetString(1580943110);
      case PdfVersion.v_1_7:
        return StringDecoder2.GetString(1580943128);
      case PdfVersion.v_2_0:
        return StringDecoder2.GetString(1580953860);
      // Any other value, including an integer cast to PdfVersion that matches no member, throws
      // ArgumentException instead of falling back to a default.
      default:
        throw new ArgumentException(StringDecoder2.GetString(1580943122));
    }
  }
}
