/// <summary>
/// The four ICC rendering intents, with AbsoluteColorimetric at zero and so the default.
/// </summary>
internal enum RenderingIntent
{
	AbsoluteColorimetric,
	RelativeColorimetric,
	Saturation,
	Perceptual
}
