/// <summary>
/// Holds cloneable paint state: fill, clip, enabled flag and transform can be read and set, while
/// the stroke style can only be read.
/// </summary>
internal interface IPaintContext : IViewportSettings
{
    IFillStyle GetFillStyle();

    void SetFillStyle(IFillStyle value);

    IStrokeStyle GetStrokeStyle();

    IClipRegion GetClip();

    void SetClip(IClipRegion value);

    bool IsEnabled();

    void SetEnabled(bool value);

    ITransform GetTransform();

    void SetTransform(ITransform value);

    IPaintContext Clone();
}
