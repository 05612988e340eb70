/// <summary>
/// Supplies an integer checksum and a byte-array hash.
/// </summary>
internal interface IChecksumSource
{
    int GetChecksum();

    byte[] GetHash();
}
