/// <summary>
/// Holds a target string through a setter and a matching getter.
/// </summary>
internal interface IBookmarkTarget
{
	void SetTarget(string target);

	string GetTarget();
}
