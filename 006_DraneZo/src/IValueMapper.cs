/// <summary>
/// Contract that maps one mapped value to another.
/// </summary>
internal interface IValueMapper
{
	MappedValue Map(MappedValue value);
}
