/// <summary>
/// Reports an int count together with a long position.
/// </summary>
internal interface ICounter3
{
	int GetCount();
	long GetPosition();
}
