/*
 * Holds a string and an untyped list as plain fields.
 */
using System.Collections;

internal sealed class ExportNode
{
	internal string bolg;

	internal ArrayList bolh;
}
