/// <summary>
/// Adds an attached parameter object to a flag operand and folds it into equality. Two items are
/// equal when object.Equals holds for their parameters (null with null included) and the base
/// FlagEquals agrees. The hash XORs in the parameters' hash when they are non-null.
/// </summary>
internal class ContextualItem : FlagOperand
{
	private readonly DsaDomainParameters parameters;

	protected ContextualItem(bool A_0, DsaDomainParameters A_1)
		: base(A_0)
	{
		parameters = A_1;
	}

	public DsaDomainParameters GetContext()
	{
		return parameters;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		ContextualItem item = obj as ContextualItem;
		if (item == null)
		{
			return false;
		}
		return ContextEquals(item);
	}

	protected bool ContextEquals(ContextualItem A_0)
	{
		if (object.Equals(parameters, A_0.parameters))
		{
			return FlagEquals(A_0);
		}
		return false;
	}

	public override int GetHashCode()
	{
		int hashCode = base.GetHashCode();
		if (parameters != null)
		{
			hashCode ^= parameters.GetHashCode();
		}
		return hashCode;
	}
}
