/// <summary>
/// Observer-style listener that receives values of type T, an error exception and a completion
/// signal.
/// </summary>
internal interface IEventListener2<T>
{
    void Handle(T value);
    void Error(global::System.Exception error);
    void Complete();
}
