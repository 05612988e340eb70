/*
 * Holds a Diagram together with a workspace context; the workspace stays null until it is
 * assigned.
 */
using Aspose.Diagram;

internal sealed class DiagramContext2
{
	internal DocumentContext2 workspace;

	internal Diagram Diagram;

	internal DiagramContext2(Diagram diagram)
	{
		Diagram = diagram;
	}
}
