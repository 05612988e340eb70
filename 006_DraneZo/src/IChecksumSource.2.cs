/// <summary>
/// Supplies 16-bit checksums for a container element or a content item, and a 64-bit checksum that
/// takes no argument.
/// </summary>
internal interface IChecksumSource {
    ushort GetChecksum16(ContainerElement element);
    ushort GetChecksum16Of(ContentItem item);
    ulong GetChecksum64();
}
