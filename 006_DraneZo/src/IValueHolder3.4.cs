/// <summary>
/// Returns its held value as an object.
/// </summary>
internal interface IValueHolder3
{
	object GetValue();
}
