/// <summary>
/// Lists absolute and relative colorimetric, saturation and perceptual choices;
/// AbsoluteColorimetric is the zero value.
/// </summary>
internal enum PathSegment
{
    AbsoluteColorimetric,
    RelativeColorimetric,
    Saturation,
    Perceptual
}
