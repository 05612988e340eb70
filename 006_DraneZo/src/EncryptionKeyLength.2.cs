/*
 * Two values select a 40-bit or a 128-bit RC4 key length; Rc4Bits40 is the zero default.
 */
#nullable disable
#pragma warning disable CS1591
internal enum EncryptionKeyLength
{
  Rc4Bits40,
  Rc4Bits128,
}
