/// <summary>
/// Exposes an on/off active flag through a getter and setter pair.
/// </summary>
internal interface IActivatable2
{
	bool IsActive();
	void SetActive(bool value);
}
