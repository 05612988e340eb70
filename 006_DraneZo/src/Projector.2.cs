/// <summary>
/// Maps a TSource to a TResult; the result type parameter comes first.
/// </summary>
internal delegate TResult Projector<TResult, TSource>(TSource source);
