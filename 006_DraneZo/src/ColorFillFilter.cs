/// <summary>
/// Fills each cell of a rectangle with one stored colour and opacity. The colour's byte channels
/// are converted to fractions once, then passed to the renderer for every row and column.
/// </summary>
internal sealed class ColorFillFilter : CommandBase
{
    private System.Drawing.Color fillColor;
    private float fillOpacity;

    internal ColorFillFilter(string name, System.Drawing.Color color, float opacity, bool isActive) : base(name, false)
    {
        fillColor = color;
        fillOpacity = opacity;
    }

    protected override void ApplyColorFill(ExecutionContext context, ResultSink rect, upe renderer, System.Threading.CancellationToken ct)
    {
        int indRow;
        int indCol;
        // Channels become 0–1 fractions; for example, R=128 gives 128/255 ≈ 0.502.
        float red    = fillColor.R / 255.0f;
        float green  = fillColor.G / 255.0f;
        float blue   = fillColor.B / 255.0f;
        float opacity = fillOpacity;

        // Row and column ranges are half-open, so an empty range leaves the renderer untouched.
        for (indRow = rect.dmgt(); indRow < rect.dmgp(); indRow++)
        {
            for (indCol = rect.dmgu(); indCol < rect.dmgq(); indCol++)
            {
                renderer.flma(indRow, indCol, red, green, blue, opacity);
            }
        }
    }
}
