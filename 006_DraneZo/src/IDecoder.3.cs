/*
 * Try-pattern decoding of byte arrays into IMetricsProvider3, optionally with an extra string, or
 * reading only a header.
 */
#nullable disable
internal interface IDecoder
{
  bool TryDecode(byte[] p0, out IMetricsProvider3 p1);

  bool TryDecode(byte[] p0, string p1, out IMetricsProvider3 p2);

  bool TryReadHeader(byte[] p0, out IMetricsProvider3 p1);
}
