/// <summary>
/// Generic formatter that returns a converter for T and formats a T value, optionally with a
/// TextState2.
/// </summary>
internal interface IGenericFormatter2 {
    IResolver4<T> GetConverter<T>();
    string FormatValue<T>(T value);
    string FormatValue<T>(T value, TextState2 state);
}
