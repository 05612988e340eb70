/// <summary>
/// Typed source whose GetEnumerator, declared new, yields ISpecialNamed of T.
/// </summary>
internal interface IEnumerableSource<T> : IResultProvider2
{
	new ISpecialNamed<T> GetEnumerator();
}
