/// <summary>
/// Color rendering intents, Perceptual at 0 through AbsoluteColorimetric at 3, plus Undefined with
/// a large fixed value.
/// </summary>
enum RenderingIntent2
{
    Perceptual,
    RelativeColorimetric,
    Saturation,
    AbsoluteColorimetric,
    Undefined = 1061109567
}
