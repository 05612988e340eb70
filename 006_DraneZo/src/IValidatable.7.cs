/// <summary>
/// Contract that reports whether the object is valid.
/// </summary>
internal interface IValidatable
{
	bool IsValid();
}
