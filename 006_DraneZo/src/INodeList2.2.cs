/// <summary>
/// Node list extending ahe with first and last access, appending, and an empty flag that can be set
/// directly.
/// </summary>
internal interface INodeList2 : ahe
{
	INodeList2 GetFirst();

	INodeList2 GetLast();

	void Append(INodeList2 p0);

	bool IsEmpty();

	void SetEmpty(bool p0);
}
