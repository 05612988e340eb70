/// <summary>
/// Read-write pair of phk endpoints, first and last.
/// </summary>
internal interface IEndpoints
{
	phk GetFirst();

	void SetFirst(phk p0);

	phk GetLast();

	void SetLast(phk p0);
}
