/*
 * Attribute carrying one optional string hint, set through the constructor or the Hint property.
 * Both the field and the property are hidden from debugger views.
 */
using System;
using System.Diagnostics;

internal sealed class NameHintAttribute : System.Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string hint;

	public NameHintAttribute()
	{
	}

	public NameHintAttribute(string hint)
	{
		this.hint = hint;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public string Hint
	{
		get
		{
			return hint;
		}

		set
		{
			hint = value;
		}
	}
}
