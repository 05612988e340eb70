/// <summary>
/// A named string record with a fixed table name and type code, built either from bytes at an
/// offset or empty.
/// </summary>
internal sealed class EncodedBlock : NamedStringRecord {

  public EncodedBlock(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231434180), 1073741974) {
  }

  public EncodedBlock() : base(StringTable.GetString2(-231434180), 1073741974) {
  }
}
