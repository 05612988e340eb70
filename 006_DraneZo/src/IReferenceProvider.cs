/// <summary>
/// Supplies an aawh reference through its single GetReference member.
/// </summary>
internal interface IReferenceProvider
{
	aawh GetReference();
}
