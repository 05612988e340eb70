/// <summary>
/// Resettable value holder exposing a read-only Value of type T.
/// </summary>
internal interface IValueSource3<T> : IValueHolder6, IResettable
{
    T Value { get; }
}
