/*
 * Pairs a source and a destination named reference, rejecting null arguments and pairs whose
 * bhky() values are not equal.
 */
using System;

namespace Aspose.Cells;

internal sealed class FieldPair : CipherParameters
{
	private readonly NamedReference sourceGroup;

	private readonly NamedReference destinationGroup;

	public FieldPair(NamedReference source, NamedReference destination)
	{
		sourceGroup = source ?? throw new ArgumentNullException("sourceGroup");
		destinationGroup = destination ?? throw new ArgumentNullException("destinationGroup");
		if (!source.bhky().Equals(destination.bhky()))
		{
			throw new ArgumentException("Consolidation group has different dimension.");
		}
	}

	public NamedReference GetSecondField()
	{
		return destinationGroup;
	}

	public NamedReference GetFirstField()
	{
		return sourceGroup;
	}
}
