/// <summary>
/// Generic over a class type, yet Release takes nothing and returns nothing.
/// </summary>
internal interface IReleasable<T> where T : class
{
	void Release();
}
