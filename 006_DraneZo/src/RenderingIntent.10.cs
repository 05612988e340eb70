/// <summary>
/// Four rendering intents numbered zero to three, plus Undefined with its own explicit value
/// outside that range.
/// </summary>
internal enum RenderingIntent
{
	Perceptual,
	RelativeColorimetric,
	Saturation,
	AbsoluteColorimetric,
	Undefined = 1061109567
}
