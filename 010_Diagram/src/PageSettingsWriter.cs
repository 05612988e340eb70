/*
 * Writes one section's entry through a string table writer and then writes an image data block
 * right after it. The entry holds fixed keys and values, the font's kind name, its display name
 * formatted into a template, the image writer's index key and a character map built for 1000. The
 * image block writer is created in the constructor with the same parent and font. Depth stays zero
 * until SetDepth is called.
 */
using System;

internal sealed class PageSettingsWriter : SectionNode
{
    private readonly FontDescriptorWriter font;
    private readonly ImageDataBlockWriter imageWriter;
    private int depth;

    internal PageSettingsWriter(BlockContext parent, FontDescriptorWriter font)
        : base(parent)
    {
        this.font = font;
        this.imageWriter = new ImageDataBlockWriter(parent, font);
    }

    public override void Write(StringTableWriter writer)
    {
        writer.mos(this.GetRow());
        writer.AddEntry((SectionNode)this);
        writer.mow();
        writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231352354));
        writer.mov(StringTable.GetString2(-231352604), this.GetKindName());
        writer.mov(StringTable.GetString2(-231353727), string.Format(StringTable.GetString2(-231352366), (object)this.font.GetDisplayName()));
        writer.mov(StringTable.GetString2(-231353711), StringTable.GetString2(-231353988));
        writer.mov(StringTable.GetString2(-231354036), this.imageWriter.GetIndexKey());
        writer.mos(StringTable.GetString2(-231354022), 1000);
        writer.mov(StringTable.GetString2(-231354068), this.font.BuildCharMapString(1000));
        writer.mos(StringTable.GetString2(-231354075));
        writer.mow();
        writer.mos(StringTable.GetString2(-231354061), StringTable.GetString2(-231354109), true);
        writer.mos(StringTable.GetString2(-231354094), StringTable.GetString2(-231353886), true);
        writer.mos(StringTable.GetString2(-231353866), 0);
        writer.mox();
        writer.mox();
        writer.WriteEnd();
        // The data length has to be set here because Write follows at once. It takes whatever
        // depth SetDepth last stored.
        this.imageWriter.DataLength(this.GetDepth());
        this.imageWriter.Write(writer);
    }

    private string GetKindName()
    {
        // Guide and Normal share one name and Shape has another. Any other kind throws, which
        // stops Write partway through its entry.
        switch (this.font.GetKind2())
        {
            case BlockKind.Guide:
            case BlockKind.Normal:
                return StringTable.GetString2(-231353920);
            case BlockKind.Shape:
                return StringTable.GetString2(-231353940);
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231353928));
        }
    }

    internal int GetDepth()
    {
        return this.depth;
    }

    internal void SetDepth(int ix)
    {
        this.depth = ix;
    }
}
