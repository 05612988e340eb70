/// <summary>
/// Four paragraph alignments, with Left at zero as the default, then Center, Right and Justified.
/// </summary>
internal enum ParagraphAlignment
{
	Left = 0,
	Center = 1,
	Right = 2,
	Justified = 3
}
