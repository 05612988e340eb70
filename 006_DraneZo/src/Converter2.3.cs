/// <summary>
/// Generic delegate that maps one TInput value to a TOutput value.
/// </summary>
internal delegate TOutput Converter2<TInput, TOutput>(TInput input);
