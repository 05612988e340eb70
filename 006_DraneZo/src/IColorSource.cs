/// <summary>
/// Creates an IPaint from a color, canvas and opacity, and reports a size through TryGetSize when
/// one is available.
/// </summary>
internal interface IColorSource {
    IPaint CreatePaint(System.Drawing.Color color, Canvas canvas, float opacity);
    bool TryGetSize(out System.Drawing.SizeF size);
}
