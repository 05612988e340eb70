/// <summary>
/// Converts definition objects into layouts, a brush, a color, a resource and a pen, each returning
/// a layout or settings type. GetResult exposes a FrameLayout.
/// </summary>
interface IObjectConverter
{
    TextLayout CreateLayout(LayoutDefinition definition);
    TextLayout CreateLayout(ImageDefinition definition);
    TextLayout CreateLayout(GradientDefinition definition);
    IMutableSettings ConvertToBrush(BrushDefinition definition);
    TableLayout ConvertToColor(ColorDefinition definition);
    ResourceLayout ConvertResource(ResourceBase resource);
    ListLayout ConvertToPen(PenDefinition definition);
    FrameLayout GetResult();
}
