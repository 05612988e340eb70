/// <summary>
/// Throws a DiagramException with the given message, so the call never returns.
/// </summary>
internal sealed class DiagramErrors
{
	// Functions
	[ConditionalWrite(true)]
	public static void ThrowDiagramError(string message)
	{
		throw new Aspose.Diagram.DiagramException(message);
	}
}
