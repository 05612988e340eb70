/// <summary>
/// Reports true when the attributes built from the font file are not ignored and pass an ordered
/// test. Fixed or symbolic attributes reject, script accepts even if serif, serif rejects, and
/// anything else accepts.
/// </summary>
internal sealed class EmptyPageCheck : IHasFlag
{
    private readonly FontFile2 fontFile;

    public EmptyPageCheck(FontFile2 fontFile) { this.fontFile = fontFile; }

    public bool IsSet() { PageAttributes attributes = PageInfoFactory.Create(fontFile); return !attributes.IsIgnored() && CheckAttributes(attributes); }

    private bool CheckAttributes(PageAttributes attributes) { if (attributes.IsFixed()) { return false; } if (attributes.IsSymbolic()) { return false; } if (attributes.IsScript()) { return true; } if (attributes.IsSerif()) { return false; } return true; }
}
