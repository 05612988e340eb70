/*
 * Treats two Expression3 values as equal only when they are the same instance.
 */
using System.Collections.Generic;

internal sealed class ReferenceComparer : IEqualityComparer<Expression3>
{
	public bool Equals(Expression3 e1, Expression3 e2)
	{
		return ReferenceEquals(e1, e2);
	}

	public int GetHashCode(Expression3 e)
	{
		return e.GetHashCode();
	}
}
