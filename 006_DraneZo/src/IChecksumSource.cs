/*
 * Exposes a count and a byte array through two separate calls.
 */
#nullable disable
internal interface IChecksumSource
{
  int GetCount();

  byte[] GetBytes();
}
