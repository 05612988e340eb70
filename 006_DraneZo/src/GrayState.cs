/// <summary>
/// Stores a gray level, and HasGrayLevel records that SetGrayLevel has supplied one.
/// </summary>
internal sealed class GrayState
{
	private float grayLevel;

	internal bool HasGrayLevel;

	internal bool AuxiliaryFlag;

	public float GetGrayLevel()
	{
		return grayLevel;
	}

	public void SetGrayLevel(float level)
	{
		HasGrayLevel = true;
		grayLevel = level;
	}
}
