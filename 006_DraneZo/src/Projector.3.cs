/*
 * Maps a source to a result. The constraint requires TResult to be TSource or a type derived from
 * it, so the result can always be used as a TSource.
 */
#pragma warning disable 1591

internal delegate TResult Projector<TSource, TResult>(TSource source)
    where TResult : TSource;
