/*
 * Adds a GetItem accessor that returns T and is marked SpecialName, on top of the lifecycle and
 * refresh contracts.
 */
using System.Runtime.CompilerServices;

internal interface IIndexed<T> : ILifecycleHandle, IRefreshable5
{
	[SpecialName]
	T GetItem();
}
