internal abstract partial class NameBase2 : IValueHolder7<NameBase2>, System.ICloneable, IIdentifierSource, System.IEquatable<NameBase2>
{
	/// <summary>
	/// Fixed at construction; drives the Is* checks and the hash code.
	/// </summary>
	private readonly NameKind kind;

	public abstract NameBase2 GetValue();

	public abstract int GetIdentifier();

	public abstract bool Equals(NameBase2 other);

	protected NameBase2(NameKind kind)
	{
		this.kind = kind;
	}

	public NameKind GetKind()
	{
		return kind;
	}

	public bool IsOptional()
	{
		return kind == NameKind.Optional;
	}

	public bool IsRequired()
	{
		return kind == NameKind.Required;
	}

	public bool IsRepeated()
	{
		return kind == NameKind.Repeated;
	}

	public bool IsUnique()
	{
		return kind == NameKind.Unique;
	}

	object System.ICloneable.Clone()
	{
		return GetValue();
	}

	public override int GetHashCode()
	{
		// Depends only on kind, so Equals overrides must treat different kinds as unequal.
		return (int)kind;
	}

	public override bool Equals(object obj)
	{
		if (obj != null)
		{
			// An argument that is not a NameBase2 reaches the typed overload as null, which that
			// overload must handle.
			return Equals(obj as NameBase2);
		}
		return false;
	}
}
