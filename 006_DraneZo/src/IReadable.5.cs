/// <summary>
/// Reports readiness as a bool through its single IsReady member.
/// </summary>
internal interface IReadable
{
	bool IsReady();
}
