/*
 * Resize options whose target PageSize is A4 until the caller sets another.
 */
namespace DraneZo.Plugins;

public sealed class PdfOrganizerResizeOptions : PdfOrganizerOptions
{
    public PdfOrganizerResizeOptions() : base()
    {
        this.PageSize = PageSize.A4;
    }

    private PageSize _pageSize;

    public PageSize PageSize
    {
        get => _pageSize;
        set => _pageSize = value;
    }
}
