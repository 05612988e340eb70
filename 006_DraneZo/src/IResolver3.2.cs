/// <summary>
/// Resolves an xs value from a text renderer and a target renderer.
/// </summary>
internal interface IResolver3
{
	xs Resolve(ITextRenderer2 renderer, IRenderer target);
}
