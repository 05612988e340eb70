/*
 * Manages NamedObserver entries by registering with a flag, adding, removing and clearing.
 */
namespace DraneZo
{
	internal interface IObserverList
	{
		void Register(NamedObserver p0, bool p1);

		void Add(NamedObserver p0);

		void Remove(NamedObserver p0);

		void Clear();
	}
}
