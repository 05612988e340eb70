/// <summary>
/// Subscribes an observer of T and returns an IDisposable.
/// </summary>
internal interface IScope2<T>
{
    System.IDisposable Subscribe(IObserver<T> observer);
}
