/// <summary>
/// Character source with an end check, reading by index, and skipping forward by a count.
/// </summary>
internal interface ICharSource2

{

	public abstract bool IsAtEnd();

	public abstract char CharAt(int index);

	public abstract void Skip(int count);
}
