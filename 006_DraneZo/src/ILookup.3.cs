/// <summary>
/// Finds a jg of T by string key.
/// </summary>
internal interface ILookup<T>
{
	jg<T> Find(string key);
}
