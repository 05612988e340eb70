/// <summary>
/// Names rendering intents numbered 0 to 3, plus a separate Undefined value. Perceptual is 0 here
/// but 3 in RenderingIntentKind, so casting between the two enums by number mixes them up.
/// </summary>
internal enum RenderingIntent2
{
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    Undefined = 0x3F3F3F3F
}
