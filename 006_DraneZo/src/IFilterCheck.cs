/*
 * Reports EncryptionLevel flags as a whole and tests for a single one.
 */
#nullable disable
internal interface IFilterCheck
{
  bool HasFlag(EncryptionLevel p0);

  EncryptionLevel GetFlags();
}
