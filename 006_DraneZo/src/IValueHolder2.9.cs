/// <summary>
/// Returns a value typed as object through one parameterless method.
/// </summary>
internal interface IValueHolder2
{
	object GetValue();
}
