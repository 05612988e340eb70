/// <summary>
/// A typed cursor joining IIterator and IDisposableCursor; its GetCurrent hides the object one.
/// </summary>
internal interface IGenericIterator<T> : IIterator, IDisposableCursor
{
	[System.Runtime.CompilerServices.SpecialName]
	new T GetCurrent();
}
