/*
 * Wraps a non-null PairExpression and throws ArgumentNullException otherwise. It exposes the left
 * side through MemberNameMap.GetDisplayName and the right side through
 * MemberNameMap.GetCanonicalKey.
 */
using System;

internal sealed class SourceWrapper2
{
	private readonly PairExpression source;

	public PairExpression GetSource()
	{
		return source;
	}

	public SourceWrapper2(PairExpression value)
	{
		source = value ?? throw new ArgumentNullException(StringTable.xjd(-301768330));
	}

	public IMatchEnumerable<DataSource> GetPrimaryItems()
	{
		return MemberNameMap.GetDisplayName(source.GetLeft());
	}

	public IMatchEnumerable<CellReference2> GetSecondaryItems()
	{
		return MemberNameMap.GetCanonicalKey(source.GetRight());
	}
}
