/// <summary>
/// Content node, extending IContentNode2, that reports a jtu style and a width given as an
/// INumericStyleValue.
/// </summary>
internal interface IBorderStyle : IContentNode2
{
	jtu GetStyle();

	INumericStyleValue GetWidth();
}
