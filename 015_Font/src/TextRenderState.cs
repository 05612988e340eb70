/*
 * Holds a transformation matrix, an Interval blend mode and an ArmHolder; the constructor starts
 * the matrix and settings as new objects and the blend mode as Interval.Empty.
 */
using Aspose.Font;

internal sealed class TextRenderState
{
	private Interval blendMode;

	private TransformationMatrix matrix;

	private ArmHolder settings;

	public TextRenderState()
	{
		SetMatrix(new TransformationMatrix());
		blendMode = Interval.Empty;
		SetSettings(new ArmHolder());
	}

	public Interval GetBlendMode()
	{
		return blendMode;
	}

	public void SetBlendMode(Interval value)
	{
		blendMode = value;
	}

	public TransformationMatrix GetMatrix()
	{
		return matrix;
	}

	public void SetMatrix(TransformationMatrix value)
	{
		matrix = value;
	}

	internal ArmHolder GetSettings() => this.settings;

	internal void SetSettings(ArmHolder value) => this.settings = value;
}
