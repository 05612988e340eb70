/*
 * Declares an indexed sequence of integers with length, position, reset and remaining-items
 * queries, leaving all of their behavior to subclasses.
 */
namespace Aspose.Cells;

using System.Runtime.CompilerServices;

internal abstract class Enumerable
{
	[IndexerName("Item")]
	public abstract int this[int index] { get; }

	public abstract int GetLength();

	public abstract bool HasMore();

	public abstract void Reset();

	public abstract int GetPosition();
}
