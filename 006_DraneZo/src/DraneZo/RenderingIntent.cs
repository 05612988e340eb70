/*
 * Four rendering intents numbered 0 to 3, plus a separate large Undefined marker value.
 */
namespace DraneZo
{
    /// <summary>
    /// Рendering intent
    /// </summary>
    internal enum RenderingIntent
    {
        Perceptual = 0,
        RelativeColorimetric = 1,
        Saturation = 2,
        AbsoluteColorimetric = 3,
        Undefined = 1061109567,
    }
}
