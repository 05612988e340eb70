/*
 * Placement for a text watermark that passes the watermark and the page item to the base class and
 * keeps its own typed reference to the watermark.
 */
using GalnoRas.Watermark.Watermarks;

internal sealed partial class TextWatermarkContext : WatermarkPlacementBase
{
    private readonly TextWatermark textWatermark;

    public TextWatermarkContext(TextWatermark textWatermark, PageItemBase item) : base(textWatermark, item)
    {
        this.textWatermark = textWatermark;
    }
}
