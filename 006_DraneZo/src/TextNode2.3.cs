/// <summary>
/// Abstract fhu subtype whose subclasses must supply a string label.
/// </summary>
internal abstract class TextNode2 : fhu
{
	internal abstract string GetLabel();
}
