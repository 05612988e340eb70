/// <summary>
/// Exposes a single value typed only as object.
/// </summary>
internal interface IValueHolder
{
	object Value();
}
