/*
 * Attribute that carries a single string, set by its constructor and read back through GetTag.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class TagAttribute : Attribute
{
	private string tag;

	public TagAttribute(string value)
	{
		SetTag(value);
	}

	public string GetTag()
	{
		return tag;
	}

	private void SetTag(string value)
	{
		tag = value;
	}
}
