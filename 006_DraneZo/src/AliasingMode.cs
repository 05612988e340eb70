/// <summary>
/// Two-value enum for aliasing: None or Aliased; None is zero and is the default value.
/// </summary>
internal enum AliasingMode
{
	None,
	Aliased
}
