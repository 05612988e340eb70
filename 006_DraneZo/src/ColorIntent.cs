/// <summary>
/// Four rendering intents numbered 0 to 3, plus an Undefined member.
/// </summary>
internal enum ColorIntent
{
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    Undefined = 1061109567
}
