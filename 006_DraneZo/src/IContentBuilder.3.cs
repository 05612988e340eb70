/// <summary>
/// Content builder that draws text at positions, applies property setters, adds dimension
/// components, and gives access to resources and the stream.
/// </summary>
internal interface IContentBuilder
{
    bwg GetResources();
    void DrawText(kga p0, double p1, double p2, string p3, double p4, double p5);
    void ApplySetter(IPropertySetter p0);
    void AddComponent(IDimensionSetter p0);
    bku GetStream();
}
