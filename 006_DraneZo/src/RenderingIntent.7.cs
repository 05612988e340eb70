/// <summary>
/// Perceptual is zero, so an uninitialized value reads as Perceptual, not Undefined.
/// </summary>
internal enum RenderingIntent
{
    Undefined = 1061109567,
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
}
