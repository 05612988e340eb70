/*
 * Pairs an equation node type with its text; the int constructor gives UnKnow and an empty string,
 * while default leaves Text null.
 */
using System.Diagnostics;
using Aspose.Cells.Drawing.Equations;

namespace Aspose.Cells;

internal struct EquationNode2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public EquationNodeType NodeType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public string Text;

	internal EquationNode2(int value)
	{
		NodeType = EquationNodeType.UnKnow;
		Text = string.Empty;
	}
}
