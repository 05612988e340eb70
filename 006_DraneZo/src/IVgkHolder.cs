/// <summary>
/// Returns the held IFlagState through its only method, GetVgk.
/// </summary>
internal interface IVgkHolder
{
	IFlagState GetVgk();
}
