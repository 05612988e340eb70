/*
 * Base accessor that reads as empty: the value, tag, handle and state getters return null, and the
 * value, tag and handle setters throw NotSupportedException. Subclasses override only the members
 * they back with real storage.
 */
using System;

internal class DefaultAccessor
{
	public virtual object GetValue()
	{
		return null;
	}

	public virtual void SetValue(object value)
	{
		throw new NotSupportedException(StringTable.cpps(-1036707602));
	}

	public virtual object GetTag()
	{
		return null;
	}

	public virtual void SetTag(object tag)
	{
		throw new NotSupportedException(StringTable.cpps(-1036707602));
	}

	public virtual ITreeNode2 GetHandle()
	{
		return null;
	}

	public virtual void SetHandle(ITreeNode2 handle)
	{
		throw new NotSupportedException(StringTable.cpps(-1036707602));
	}

	public virtual object GetState()
	{
		return null;
	}
}
