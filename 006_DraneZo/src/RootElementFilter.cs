/// <summary>
/// Matches a canvas whose underlying element has no parent element.
/// </summary>
internal sealed class RootElementFilter : TypeNameBase
{
	public override bool Evaluate222(Canvas element)
	{
		Canvas canvas = element;
		return canvas.GetElement().ParentElement == null;
	}
}
