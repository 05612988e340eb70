/// <summary>
/// Maps a TInput to a TResult; note that the result type parameter comes first.
/// </summary>
internal delegate TResult Converter2<TResult, TInput>(TInput input);
