/// <summary>
/// Resettable value holder whose GetCurrent is redeclared with new so that it returns T.
/// </summary>
internal interface IReadableSource<T> : IValueHolder5, IReset
{
    new T GetCurrent();
}
