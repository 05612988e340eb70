/*
 * An exception type with only a parameterless constructor and a message constructor; it adds no
 * data of its own.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000E")]
internal sealed class DiagramException5 : Exception
{
	public DiagramException5()
	{
	}

	public DiagramException5(string message) : base(message)
	{
	}
}
