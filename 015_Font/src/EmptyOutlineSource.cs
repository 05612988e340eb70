/*
 * Keeps a font reference and returns an empty run array whatever format is passed.
 */
using Aspose.Font;

internal sealed class EmptyOutlineSource : FontSourceBase
{
	private IFont font;

	public EmptyOutlineSource(IFont fontToMeasure)
	{
		font = fontToMeasure;
	}

	public FaceRun[] CreateEmptyRuns(FontFormat renderingText)
	{
		return new FaceRun[0];
	}
}
