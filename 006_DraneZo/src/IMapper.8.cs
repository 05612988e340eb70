/// <summary>
/// Contract that maps one TypedValue to another TypedValue.
/// </summary>
internal interface IMapper
{
	TypedValue Map(TypedValue value);
}
