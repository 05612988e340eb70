/*
 * Holds default formatting values: the font name from the string table, size 12.001, black fore
 * and back colours, line width 1 and tolerance 0.001. The remaining flags, floats and Anchor keep
 * their zero, false or null defaults.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class FormatDefaults
{
	internal string FontName = StringTable.xjd(-301431080);

	internal ChartLayout2 Anchor;

	internal bool FlagF;

	internal bool FlagG;

	internal float FontSize = 12.001f;

	internal bool FlagI;

	internal bool FlagJ;

	internal float Scale;

	internal float Offset;

	internal Color ForeColor = Color.Black;

	internal float LineWidth = 1f;

	internal Color BackColor = Color.Black;

	internal bool FlagP;

	internal bool FlagQ;

	internal bool FlagR;

	internal float Tolerance = 0.001f;
}
