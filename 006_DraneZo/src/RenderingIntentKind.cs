/// <summary>
/// Names four rendering intents. AbsoluteColorimetric and Perceptual swap places compared with
/// RenderingIntent2, for example AbsoluteColorimetric is 0 here and 3 there.
/// </summary>
internal enum RenderingIntentKind
{
    AbsoluteColorimetric,
    RelativeColorimetric,
    Saturation,
    Perceptual
}
