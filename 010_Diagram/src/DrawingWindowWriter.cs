/*
 * Writes one section object to a StringTableWriter. It opens an entry, writes key/value pairs that
 * point at its child sections through their index keys, closes the entry, and then writes those
 * children after it. The list section and block tree are always created. The auxiliary part and
 * PDF/A metadata are created only when sheet.sxu() is true. Viewer settings and extra settings are
 * created lazily by their getters. A lazy child is written only if it exists when Write runs, so
 * calling GetFrameSettings or GetExtraSettings beforehand adds it to the output.
 */
using Aspose.Diagram;
internal sealed class DrawingWindowWriter : SectionNode
{
    
    /// <summary>
    /// A zero bookLayout or pageMode means unset, and Write then omits its key.
    /// </summary>
    private ViewerSettings viewerSettings;
    private BookLayout bookLayout;
    private PageMode pageMode;
    
    /// <summary>
    /// Created in the constructor, so it is never null and is written on every call to Write.
    /// </summary>
    private readonly ListSection listSection;
    
    private readonly BlockTree blockTree;
    
    /// <summary>
    /// This and pdfAMetadata are non-null only if sheet.sxu() was true at construction, so Write
    /// depends on that test giving the same answer later.
    /// </summary>
    private jc auxiliaryPart;
    
    private PdfAMetadataWriter pdfAMetadata;
    
    /// <summary>
    /// Created by GetExtraSettings on first use; HasExtraSettings reports whether that has
    /// happened.
    /// </summary>
    private ValidationRulesWriter validationRules;
    internal DrawingWindowWriter(BlockContext context) : base(context)
    {
        listSection = new ListSection(context);
        blockTree = new BlockTree(context);
        if (this.sheet.sxu())
        {
            auxiliaryPart = new jc(this.sheet);
            pdfAMetadata = new PdfAMetadataWriter(this.sheet);
        }
    }
    public override void Write(StringTableWriter writer)
    {
        writer.mos(GetRow());
        writer.AddEntry(this);
        writer.mow();
        writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231353332));
        writer.mov(StringTable.GetString2(-231353341), listSection.GetIndexKey());
        writer.mov(StringTable.GetString2(-231353328), blockTree.GetRootName());
        // This key is the same one the pageMode branch writes below, so when both conditions hold,
        // the writer receives that key twice.
        if (!blockTree.IsEmpty())
        {
            writer.mov(StringTable.GetString2(-231353120), StringTable.GetString2(-231353104));
        }
        // When pageMode is FullScreen, GetFrameSettings creates the viewer settings if they are
        // missing, so the viewerSettings.Write call after the entry is closed will also write
        // them.
        if (viewerSettings != null || (pageMode != 0 && GetWindowMode() == PageMode.FullScreen))
        {
            writer.mov(StringTable.GetString2(-231353149), GetFrameSettings().GetIndexKey());
        }
        if (bookLayout != 0)
        {
            writer.mov(StringTable.GetString2(-231353180), azz.oaq(bookLayout));
        }
        if (pageMode != 0)
        {
            writer.mov(StringTable.GetString2(-231353120), azz.oaq(pageMode));
            // The flag is set after the viewer settings' key has been written but before
            // viewerSettings.Write runs below, so the written viewer settings carry it.
            if (GetWindowMode() == PageMode.FullScreen)
            {
                this.GetFrameSettings().HasPageMode(true);
            }
        }
        if (HasExtraSettings())
        {
            writer.mov(StringTable.GetString2(-231353162), GetExtraSettings().GetIndexKey());
        }
        // Writes a nested entry between mow and mox that refers to auxiliaryPart and pdfAMetadata
        // through their vxh() results; the two objects themselves are written after the outer
        // entry under the same test.
        if (this.sheet.sxu())
        {
            writer.mov(StringTable.GetString2(-231353210), pdfAMetadata.vxh());
            writer.mov(StringTable.GetString2(-231353194), StringTable.GetString2(-231421870));
            writer.mos(StringTable.GetString2(-231431801));
            writer.mow();
            writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231353501));
            writer.mos(StringTable.GetString2(-231353521), StringTable.GetString2(-231353533), true);
            writer.mov(StringTable.GetString2(-231353312), StringTable.GetString2(-231353557));
            writer.mos(StringTable.GetString2(-231353548), StringTable.GetString2(-231353579), true);
            writer.mov(StringTable.GetString2(-231353366), auxiliaryPart.vxh());
            writer.mox();
            writer.mos(StringTable.GetString2(-231431791));
        }
        // Each sxj() test here is repeated at the end of Write, so a part is referenced only when
        // it is also written.
        if (this.sheet.sxj().rsb())
        {
            writer.mov(StringTable.GetString2(-231353210), this.sheet.sxo().vxh());
            writer.mos(StringTable.GetString2(-231353357));
            writer.mos(this.sheet.sxp().vxh());
            writer.mos(StringTable.GetString2(-231353791));
        }
        if (this.sheet.sxj().rss())
        {
            writer.mov(StringTable.GetString2(-231353772), StringTable.GetString2(-231353820));
            writer.mov(StringTable.GetString2(-231353843), this.sheet.sxv().vxh());
            writer.mov(StringTable.GetString2(-231353829), StringTable.GetString2(-231353617));
        }
        writer.mox();
        writer.WriteEnd();
        // Children follow the closed entry in a fixed order: viewer settings, extra settings, list
        // section, block tree, and then the sheet-dependent parts.
        if (viewerSettings != null)
        {
            viewerSettings.Write(writer);
        }
        if (HasExtraSettings())
        {
            GetExtraSettings().Write(writer);
        }
        listSection.Write(writer);
        blockTree.WriteTo(writer);
        if (this.sheet.sxu())
        {
            auxiliaryPart.__nb7746a47f9047a9d1d34dcff(writer);
            pdfAMetadata.WriteMetadata(writer);
        }
        if (this.sheet.sxj().rsb())
        {
            this.sheet.sxo().__nb7746a47f9047a9d1d34dcff(writer);
            this.sheet.sxp().__nb7746a47f9047a9d1d34dcff(writer);
        }
        if (this.sheet.sxj().rss())
        {
            this.sheet.sxv().__nb7746a47f9047a9d1d34dcff(writer);
        }
    }
    internal ListSection GetGridSettings()
    {
        return listSection;
    }
    internal BlockTree GetViewSettings()
    {
        return blockTree;
    }
    internal BookLayout GetCursor()
    {
        return bookLayout;
    }
    internal void SetCursor(BookLayout value)
    {
        bookLayout = value;
    }
    
    /// <summary>
    /// The first call creates the extra settings, and from then on Write emits them, because
    /// HasExtraSettings only checks whether they exist.
    /// </summary>
    internal ValidationRulesWriter GetExtraSettings()
    {
        if (validationRules == null)
            validationRules = new ValidationRulesWriter(this.sheet);
        return validationRules;
    }
    
    private bool HasExtraSettings()
    {
        return !(validationRules == null);
    }
    
    /// <summary>
    /// Creates the viewer settings on first call, which makes Write emit both their key and their
    /// content.
    /// </summary>
    internal ViewerSettings GetFrameSettings()
    {
        if (viewerSettings == null)
        {
            viewerSettings = new ViewerSettings(this.sheet);
        }
        return viewerSettings;
    }
    internal PageMode GetWindowMode()
    {
        return pageMode;
    }
    internal void SetWindowMode(PageMode value)
    {
        pageMode = value;
    }
}
