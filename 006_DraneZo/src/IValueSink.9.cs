/// <summary>
/// Accepts a value either typed as T or as a plain object.
/// </summary>
internal interface IValueSink<T>{void Accept(T value);void AcceptObject(object value);}
