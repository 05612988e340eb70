/// <summary>
/// Four intents numbered 0 to 3, plus Undefined, which has a separate large value instead of the
/// next number.
/// </summary>
internal enum RenderingIntent : int
{
	Perceptual = 0,

	RelativeColorimetric = 1,

	Saturation = 2,

	AbsoluteColorimetric = 3,

	Undefined = 1061109567,
}
