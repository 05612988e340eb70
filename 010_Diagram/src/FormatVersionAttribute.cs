/*
 * Marks a module with a single integer Version, set once in the constructor; at most one instance
 * per module is allowed.
 */
using Aspose.Diagram;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Runtime;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[Marker]
internal sealed class FormatVersionAttribute : Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly int Version;

	public FormatVersionAttribute(int value)
	{
		Version = value;
	}
}
