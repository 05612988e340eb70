/// <summary>
/// Four rendering intents numbered zero to three, with AbsoluteColorimetric first.
/// </summary>
internal enum RenderingIntent2
{
	AbsoluteColorimetric = 0,
	RelativeColorimetric = 1,
	Saturation = 2,
	Perceptual = 3,
}
