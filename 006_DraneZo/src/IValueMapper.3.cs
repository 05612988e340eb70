/// <summary>
/// Maps a key and a value to a resulting MappedValue.
/// </summary>
internal interface IValueMapper
{
    MappedValue Map(MappingKey key, MappedValue value);
}
