/// <summary>
/// Contract with one method that reports validity.
/// </summary>
internal interface IValidityCheck
{
	bool IsValid();
}
