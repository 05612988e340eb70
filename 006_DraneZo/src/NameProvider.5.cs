/// <summary>
/// Abstract PaintOperation whose subclasses must supply a string title.
/// </summary>
internal abstract class NameProvider : PaintOperation
{
	internal abstract string GetTitle();
}
