/// <summary>
/// Holds a diagram with a StreamBuffer and an initialized flag; only the diagram is set on
/// construction.
/// </summary>
internal sealed class DiagramContext
{
	internal Aspose.Diagram.Diagram diagram;
	internal StreamBuffer pageContext;
	internal bool isInitialized;
	internal DiagramContext(Aspose.Diagram.Diagram e)
	{
		diagram = e;
	}
}
