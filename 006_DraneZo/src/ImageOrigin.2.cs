/// <summary>
/// Four corner choices numbered 0 to 3, so BottomLeft is the default value.
/// </summary>
internal enum ImageOrigin
{
    BottomLeft,
    TopLeft,
    BottomRight,
    TopRight
}
