using Aspose.Diagram;

/// <summary>
/// Empty placeholder type.
/// </summary>
internal sealed class Placeholder4
{
    /// <summary>
    /// Initializes a new instance of the <see cref="T:Placeholder4"/> class.
    /// </summary>
	public Placeholder4()
	{
	}
}
