/*
 * Declares an abstract enumerator that subclasses advance and read.
 */
namespace Aspose.Cells
{
	abstract class AbstractEnumerator
	{
		public abstract bool MoveNext();

		public abstract object Current { get; }

		public virtual void Reset() {}
	}
}
