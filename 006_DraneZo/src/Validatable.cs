/// <summary>
/// IsValid reports validity as a bool.
/// </summary>
internal interface Validatable
{
	bool IsValid();
}
