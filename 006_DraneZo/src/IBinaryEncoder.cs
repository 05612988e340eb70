/// <summary>
/// Turns one ArchiveEntry into a byte array.
/// </summary>
internal interface IBinaryEncoder
{
    byte[] Encode(ArchiveEntry entry);
}
