/// <summary>
/// Builds a layout object from a layout source.
/// </summary>
internal interface ILayoutFactory
{
	ILayout CreateLayout(ILayoutSource source);
}
