/// <summary>
/// Dimension validator subclass that carries a single diagram watermark placement type.
/// </summary>
internal sealed class DiagramPlacementHolder : DimensionValidatorBase
{
    private GalnoRas.Watermark.Contents.Diagram.DiagramWatermarkPlacementType placementType;
}
