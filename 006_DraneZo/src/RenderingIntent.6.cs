/// <summary>
/// Four color rendering intents, numbered 0 for AbsoluteColorimetric to 3 for Perceptual in
/// declaration order.
/// </summary>
internal enum RenderingIntent
{
	AbsoluteColorimetric,
	RelativeColorimetric,
	Saturation,
	Perceptual
}
