/*
 * Adapts any sequence of shapes to ScopedIterator by taking the sequence's enumerator once and
 * passing advance and current calls straight to it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class SourceEnumerator : ScopedIterator<ShapeElement5>
{
	private readonly IEnumerator<ShapeElement5> enumerator;

	public SourceEnumerator(DisposableBase2 owner, DomDocument document, IEnumerable<ShapeElement5> source, IPrintSession session)
		: base(owner, document, session)
	{
		enumerator = source.GetEnumerator();
	}

	[SpecialName]
	public override ShapeElement5 GetCurrent()
	{
		// As with any enumerator, this is only meaningful after TryAdvance has returned true.
		return enumerator.Current;
	}

	protected override bool TryAdvance()
	{
		return enumerator.MoveNext();
	}
}
