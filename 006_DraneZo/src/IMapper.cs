/// <summary>
/// Maps a TSource into a MappedValue of TResult, extending the map, collection and parameter-reader
/// interfaces.
/// </summary>
internal interface IMapper<TSource, TResult> : IMapProvider, ICollectionOps, IParameterReader

{
	MappedValue<TResult> Map(TSource source);

}
