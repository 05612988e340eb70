/// <summary>
/// Four corner origins for image coordinates, with BottomLeft first at zero.
/// </summary>
internal enum ImageOrigin
{
    BottomLeft,
    TopLeft,
    BottomRight,
    TopRight
}
