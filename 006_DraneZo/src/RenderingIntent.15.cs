/// <summary>
/// Perceptual through AbsoluteColorimetric take the values 0 to 3, and Undefined has an explicit
/// value far outside that range.
/// </summary>
internal enum RenderingIntent
{
    Perceptual,
    RelativeColorimetric,
    Saturation,
    AbsoluteColorimetric,
    Undefined = 1061109567,
}
