/*
 * TypeToken wraps a Type with identity-only equality, and IdBox holds a single integer id.
 */
using System;

namespace Aspose.Cells;

internal abstract class TypeToken
{
	internal readonly Type Target;

	internal TypeToken(Type target)
	{
		Target = target;
	}

	internal Type GetTargetType()
	{
		return Target;
	}

	public sealed override bool Equals(object other)
	{
		// Reference comparison; sealed, so subclasses cannot make two tokens equal.
		return this == other;
	}

	public sealed override int GetHashCode()
	{
		return base.GetHashCode();
	}
}
internal sealed class IdBox
{
	protected readonly int Id;

	public IdBox(int id)
	{
		Id = id;
	}

	public int GetId()
	{
		return Id;
	}
}
