/// <summary>
/// Rendering intents 0 to 3; Undefined uses a value far outside that range.
/// </summary>
internal enum RenderingIntent : int
{
Perceptual = 0,
RelativeColorimetric = 1,
Saturation = 2,
AbsoluteColorimetric = 3,
Undefined = 1061109567,
}
