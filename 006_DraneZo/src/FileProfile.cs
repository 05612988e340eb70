/// <summary>
/// Mutable holder pairing a file path with a RenderOptions2 profile. The getters return the stored
/// references as they are, and neither value is checked.
/// </summary>
internal sealed class FileProfile
{
	private string filePath;

	private RenderOptions2 profile;

	public string GetFilePath()
	{
		string result = filePath;
		return result;
	}

	public void SetFilePath(string value)
	{
		filePath = value;
	}

	public RenderOptions2 GetProfile()
	{
		RenderOptions2 result = profile;
		return result;
	}

	public void SetProfile(RenderOptions2 value)
	{
		profile = value;
	}
}
