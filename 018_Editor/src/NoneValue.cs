/*
 * A fieldless attribute selector with fixed text and zero specificity. All instances are alike, so
 * a constant hash of 0 suits the equality that StyleValueComparer decides.
 */
using System;

internal struct NoneValue : IAttributeSelector, ISelector, IEquatable<ISelector>
{
	public string GetSelectorText()
	{
		return StringResolver.Resolve(-1069084444);
	}

	public PackedBytes GetSpecifier()
	{
		return PackedBytes.Zero;
	}

	public bool Equals(ISelector other)
	{
		return new StyleValueComparer().Equals(this, other);
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as ISelector);
	}

	public override int GetHashCode()
	{
		return 0;
	}

	public override string ToString()
	{
		return StringResolver.Resolve(-1069084444);
	}
}
