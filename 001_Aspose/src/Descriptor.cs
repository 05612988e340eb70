/*
 * Mutable value type holding a name, a title and a major and minor number, hidden from debugger
 * views and set together through Assign.
 */
using System.Diagnostics;

internal struct Descriptor
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Name;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string Title;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int Major;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int Minor;

	public void Assign(string name, string title, int major, int minor)
	{
		Name = name;
		Title = title;
		Major = major;
		Minor = minor;
	}
}
