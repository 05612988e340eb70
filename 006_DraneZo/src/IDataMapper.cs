/// <summary>
/// Maps a MapInput into MappedData through a single method.
/// </summary>
internal interface IDataMapper{MappedData Map(MapInput input);}
