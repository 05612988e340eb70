/// <summary>
/// Single boolean query telling whether the implementer is ready.
/// </summary>
internal interface IHasStatus
{
	bool IsReady();
}
