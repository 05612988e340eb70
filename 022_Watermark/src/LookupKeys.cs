/// <summary>
/// Holds a looked-up key name and a 16-byte key buffer.
/// </summary>
internal sealed class LookupKeys
{
  private static readonly string keyName = StringLookup.GetString(1145195335);

  private static readonly byte[] keyBytes = new byte[16];
}
