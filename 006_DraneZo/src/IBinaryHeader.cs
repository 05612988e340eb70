/*
 * Declares a header contract exposing header size, signature bytes and total length.
 */
#nullable disable
internal interface IBinaryHeader
{
  int GetHeaderSize();

  byte[] GetSignature();

  long GetTotalLength();
}
