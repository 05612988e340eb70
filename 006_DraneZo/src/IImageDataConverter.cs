/*
 * Exposes catalog, color space, bits per component, trailer, structure and resources. It also
 * decodes, applies decode to and encodes sample arrays, with double and ushort/byte overloads.
 */
using Aspose.Foundation.UriResolver;
internal interface IImageDataConverter
{
  CatalogObject GetCatalog();

  ColorSpace GetColorSpace();

  int GetBitsPerComponent();

  ITextNode GetTrailer();

  IContainerModel GetStructure();

  IPdfElement GetResources();

  void DecodeSamples(double[] decode1, double[] decode2);

  void DecodeSamples(ushort[] decode1, byte[] decode2);

  void ApplyDecode(double[] decode, double[] p1);

  void ApplyDecode(ushort[] decode, byte[] p1);

  void EncodeSamples(double[] p0, byte[] p1);

  void EncodeSamples(ushort[] p0, byte[] p1);
}
