/// <summary>
/// Holds an element's kind, id, name, position, text, style and reference. Kind starts as
/// (hof)100002, and the custom property collection is created on first request.
/// </summary>
internal sealed class Element
{
	internal hof Kind;

	internal string Id;

	internal string Name;

	internal int Left;

	internal int Top;

	internal string Text;

	internal string Style;

	internal string Reference;

	internal ItemCollection7 CustomProperties;

	internal Element()
	{
		Kind = (hof)100002;
	}

	internal ItemCollection7 GetCustomProperties()
	{
		if (CustomProperties == null)
		{
			CustomProperties = new ItemCollection7();
		}
		return CustomProperties;
	}
}
