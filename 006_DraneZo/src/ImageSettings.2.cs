/// <summary>
/// Plain struct of image settings: offsets, size, layer, rotation, mode, opacity, threshold, and a
/// transform matrix with an inverse-transform matrix.
/// </summary>
internal struct ImageSettings
{
    internal float OffsetX;
    internal float OffsetY;
    internal float Width;
    internal float Height;
    internal int Layer;
    internal float Rotation;
    internal DraneZo.Matrix Transform;
    internal int Mode;
    internal float Opacity;
    internal DraneZo.Matrix InverseTransform;
    internal float Threshold;
}
