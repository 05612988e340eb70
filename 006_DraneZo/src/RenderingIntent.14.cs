/// <summary>
/// Intents take implicit values 0 to 3, with Perceptual at 0 as the default, while Undefined uses a
/// separate large constant outside that range.
/// </summary>
enum RenderingIntent
{
	Perceptual,
	RelativeColorimetric,
	Saturation,
	AbsoluteColorimetric,
	Undefined = 1061109567
}
