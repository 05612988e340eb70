/// <summary>
/// Observer that receives values of T through OnNext, with separate callbacks for an error and for
/// completion.
/// </summary>
interface IEventObserver<T> {
  void OnNext(T value);
  void OnError(System.Exception error);
  void OnCompleted();
}
