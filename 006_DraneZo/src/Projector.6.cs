/*
 * Maps a source to a result whose type must be assignable to TSource.
 */
using System.Data.SqlClient;

internal delegate TResult Projector<TSource, TResult>(TSource source) where TResult : TSource;
