/*
 * Abstract base that leaves retrieving an item and testing membership of a reference-typed item to
 * subclasses.
 */
namespace DraneZo
{
	internal abstract class BaseLookup<T0> : IRepository<T0> where T0 : class
	{
		public abstract T0 Get();

		public abstract bool Contains(T0 p0);
	}
}
