using System;

/// <summary>
/// Observer that receives items through OnNext, errors through OnError and completion through
/// OnCompleted.
/// </summary>
internal interface IObserver<T0>
{
	void OnNext(T0 A_0);

	void OnError(Exception A_0);

	void OnCompleted();
}
