/// <summary>
/// Four rendering intents numbered 0 to 3, plus a separate Undefined value.
/// </summary>
internal enum RenderingIntent2
{
	Perceptual = 0,
	RelativeColorimetric = 1,
	Saturation = 2,
	AbsoluteColorimetric = 3,
	Undefined = 1061109567
}
