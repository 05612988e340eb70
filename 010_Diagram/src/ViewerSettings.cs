/*
 * PDF viewer options: four page boxes, a page mode and six window flags, each with a default.
 * Write emits an entry framed by mow/mox and WriteEnd and includes only values that differ from
 * their defaults, so a new instance writes an empty entry. The page mode is written only when
 * HasPageMode has been set to true, which the PageMode setter does not do itself.
 */
using System;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class ViewerSettings : SectionNode

{
    /// <summary>
    /// Shared default for all four page boxes; a box set back to CropBox is left out of the output.
    /// </summary>
    private static readonly PdfPageBox DefaultBox = PdfPageBox.CropBox;
    private PdfPageBox cropBox = DefaultBox;
    private PdfPageBox mediaBox = DefaultBox;
    private PdfPageBox bleedBox = DefaultBox;
    private PdfPageBox trimBox = DefaultBox;
    private static readonly PageMode DefaultPageMode = global::PageMode.UseNone;
    private PageMode pageMode = DefaultPageMode;
    /// <summary>
    /// Must be set separately for a non-default page mode to appear in the output.
    /// </summary>
    private bool hasPageMode;
    private static readonly bool DefaultFlag = false;
    private bool hideToolbar = DefaultFlag;
    private bool hideMenubar = DefaultFlag;
    private bool hideWindowUI = DefaultFlag;
    private bool fitWindow = DefaultFlag;
    private bool centerWindow = DefaultFlag;
    private bool displayTitle = DefaultFlag;
    internal ViewerSettings(BlockContext context)
        : base(context)
    {
    }


    public bool DisplayTitle()
    {
        return displayTitle;
    }

    public void DisplayTitle(bool value)
    {
        displayTitle = value;
    }

    public bool CenterWindow()
    {
        return centerWindow;
    }

    public void CenterWindow(bool value)
    {
        centerWindow = value;
    }

    public bool FitWindow()
    {
        return fitWindow;
    }

    public void FitWindow(bool value)
    {
        fitWindow = value;
    }

    public bool HideWindowUI()
    {
        return hideWindowUI;
    }

    public void HideWindowUI(bool value)
    {
        hideWindowUI = value;
    }

    public bool HideMenubar()
    {
        return hideMenubar;
    }

    public void HideMenubar(bool value)
    {
        hideMenubar = value;
    }

    public bool HideToolbar()
    {
        return hideToolbar;
    }

    public void HideToolbar(bool value)
    {
        hideToolbar = value;
    }

    public PageMode PageMode()
    {
        return pageMode;
    }

    /// <summary>
    /// Accepts UseNone, UseOutlines, UseThumbs and UseOC; FullScreen and any other value throw
    /// ArgumentOutOfRangeException and leave the current mode unchanged.
    /// </summary>
    public void PageMode(PageMode value)
    {
        PageMode mode = value;
        switch (mode)
        {
            case global::PageMode.UseNone:
            case global::PageMode.UseOutlines:
            case global::PageMode.UseThumbs:
            case global::PageMode.UseOC:
                {
                    pageMode = value;
                    break;
                }

            case global::PageMode.FullScreen:
            default:
                {
                    throw new ArgumentOutOfRangeException(StringTable.GetString2(-231344854));
                }

        }

    }

    internal bool HasPageMode()
    {
        return hasPageMode;
    }

    internal void HasPageMode(bool value)
    {
        hasPageMode = value;
    }

    public PdfPageBox TrimBox()
    {
        return trimBox;
    }

    public void TrimBox(PdfPageBox value)
    {
        trimBox = value;
    }

    public PdfPageBox BleedBox()
    {
        return bleedBox;
    }

    public void BleedBox(PdfPageBox value)
    {
        bleedBox = value;
    }

    public PdfPageBox MediaBox()
    {
        return mediaBox;
    }

    public void MediaBox(PdfPageBox value)
    {
        mediaBox = value;
    }

    public PdfPageBox CropBox()
    {
        return cropBox;
    }

    public void CropBox(PdfPageBox value)
    {
        cropBox = value;
    }

    public override void Write(StringTableWriter output)
    {
        // The entry is registered before any content is written.
        output.AddEntry(this);
        output.mow();
        if (cropBox != DefaultBox)
        {
            output.mov(StringTable.GetString2(-231344664), azz.oaq(cropBox));
        }

        if (mediaBox != DefaultBox)
        {
            output.mov(StringTable.GetString2(-231344647), azz.oaq(mediaBox));
        }

        if (bleedBox != DefaultBox)
        {
            output.mov(StringTable.GetString2(-231344694), azz.oaq(bleedBox));
        }

        if (trimBox != DefaultBox)
        {
            output.mov(StringTable.GetString2(-231344678), azz.oaq(trimBox));
        }

        // Both conditions are needed: a page mode of UseOutlines, for example, is still left out
        // while hasPageMode is false.
        if (hasPageMode && pageMode != DefaultPageMode)
        {
            output.mov(StringTable.GetString2(-231344726), azz.oaq(pageMode));
        }

        // Flags default to false, so each one is written only when true.
        if (hideToolbar != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231344753), hideToolbar);
        }

        if (hideMenubar != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231344746), hideMenubar);
        }

        if (hideWindowUI != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231345054), hideWindowUI);
        }

        if (fitWindow != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231345037), fitWindow);
        }

        if (centerWindow != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231345057), centerWindow);
        }

        if (displayTitle != DefaultFlag)
        {
            output.mos(StringTable.GetString2(-231345110), displayTitle);
        }

        output.mox();
        output.WriteEnd();
    }
}
