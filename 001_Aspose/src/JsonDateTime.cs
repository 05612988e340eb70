/*
 * Wraps a DateTime as a data node whose kind is IsDateTime, whose value is that DateTime and whose
 * child is itself.
 */
using System;

internal sealed class JsonDateTime : DataNode
{
	internal System.DateTime value;

	internal string text;

	internal JsonDateTime(System.DateTime value)
	{
		this.value = value;
	}

	internal override ValueKind2 GetKind()
	{
		return ValueKind2.IsDateTime;
	}

	internal override object GetValue()
	{
		return this.value;
	}

	internal override DataNode GetChild()
	{
		return this;
	}
}
