/*
 * Color rendering intents numbered 0 to 3 as in ICC profiles, plus an Undefined value outside that
 * range.
 */
using System.Security;

internal enum RenderingIntent
{
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    Undefined = 1061109567
}
