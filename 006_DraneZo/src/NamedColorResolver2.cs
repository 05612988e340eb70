/*
 * Resolves a color held by name against a DocumentContext2, and uses that name as its key, its
 * display text and the only basis of equality.
 */
using System.Drawing;

internal sealed class NamedColorResolver2 : Value2
{
	private readonly string colorName;

	public NamedColorResolver2(string name)
	{
		colorName = name;
	}

	public override Color __n4514872972cfc64c08ffca8e(DocumentContext2 context)
	{
		try
		{
			return ColorParser3.ParseColor(context, colorName);
		}
		catch (LabelledItem) {
			return Color.Empty;
		}
	}

	public override string __n0e0ca680fc98242befd8ef07()
	{
		return colorName;
	}

	public override object GetKeyObject()
	{
		return colorName;
	}

	public override string GetDisplayName()
	{
		return colorName;
	}

	public override int GetHashCode()
	{
		return EqualityHelper.HashOf(colorName);
	}

	/// <summary>
	/// Two resolvers with equal names are equal, whether or not they are the same object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (this == obj)
			return true;
		if (!(obj is NamedColorResolver2))
			return false;
		NamedColorResolver2 other = (NamedColorResolver2)obj;
		return EqualityHelper.ObjectsEqual(colorName, other.colorName);
	}
}
