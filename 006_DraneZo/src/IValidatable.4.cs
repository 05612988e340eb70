/// <summary>
/// Reports through IsValid whether the object is valid.
/// </summary>
internal interface IValidatable
{
	bool IsValid();
}
