/// <summary>
/// Projects a source value into a projection result of the result type.
/// </summary>
internal interface IProjector<TSource, TResult> : IValueReader, IKeyedCollection, IProjectionBase
{
    ProjectionResult<TResult> Project(TSource source);
}
