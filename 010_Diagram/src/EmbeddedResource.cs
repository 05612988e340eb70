/// <summary>
/// Section node that writes a fixed byte block as an entry. The entry header records 3 and the
/// block's length, and the raw bytes follow between two table-string markers.
/// </summary>
internal sealed class EmbeddedResource : SectionNode {
    private static byte[] resourceData;

    public EmbeddedResource(BlockContext context) : base(context) {
    }

    /// <summary>
    /// Runs once before first use, so every instance writes the same shared array.
    /// </summary>
    static EmbeddedResource() {
        EmbeddedResource.resourceData = EmbeddedResources.ReadEmbeddedBytes();
    }

    public override void Write(StringTableWriter writer) {
        writer.AddEntry(this);
        writer.mow();
        writer.mov(StringTable.GetString2(-231354581), StringTable.GetString2(-231354567));
        writer.mos(StringTable.GetString2(-231352753), 3);
        writer.mos(StringTable.GetString2(-231354620), EmbeddedResource.resourceData.Length);
        writer.mox();
        writer.mos(StringTable.GetString2(-231354598));
        writer.mot(EmbeddedResource.resourceData, 0, EmbeddedResource.resourceData.Length);
        writer.mos(StringTable.GetString2(-231354391));
        writer.WriteEnd();
    }
}
