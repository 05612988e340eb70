/*
 * A marker attribute that carries one boolean. It may appear once on a constructor, property or
 * method, and overrides inherit it.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;

[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
internal sealed class BoolFlagAttribute : Attribute
{
	/// <summary>
	/// Hidden from the debugger's variable views. Only the constructor sets it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly bool Flag;

	public BoolFlagAttribute(bool flag)
	{
		Flag = flag;
	}
}
