/*
 * Value stack that rejects Append with an ArgumentException; SourceItem values are added through
 * Copy, which calls the base Append, and removed by CloneTyped, which pops.
 */
using System;

sealed class SingleUseWrapper : ValueStack
{
	public override object Append(object value)
	{
		throw new ArgumentException(StringDecoder2.GetString(1581232440));
	}

	public SourceItem Copy(SourceItem item)
	{
		return (SourceItem)base.Append(item);
	}

	public SourceItem CloneTyped()
	{
		return (SourceItem)Pop();
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1581232596);
	}
}
