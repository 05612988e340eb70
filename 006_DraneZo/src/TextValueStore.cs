/*
 * Abstract list of strings that reports its size and its byte form, and supports indexed get, set,
 * add, insert and remove.
 */
using System.Runtime.CompilerServices;

internal abstract class TextValueStore : IBufferSource
{
	[SpecialName]
	public abstract int GetSize();

	public abstract byte[] GetBytes();

	public abstract string GetItem(int index);

	public abstract void Add(string value);

	/// <summary>
	/// Takes the value first and the index second, the reverse of List&lt;T&gt;.Insert.
	/// </summary>
	public abstract void Insert(string value, int index);

	public abstract void RemoveAt(int index);

	public abstract string this[int index]
	{
		get;
		set;
	}
}
