/// <summary>
/// Maps a source to a result whose type must be TSource or derive from it.
/// </summary>
internal delegate TResult Projector<TSource, TResult>(TSource source) where TResult : TSource;
