/// <summary>
/// Holds a primary BrushRef, a secondary CodeIndex and a line width, each with a getter and a
/// setter. The constructor and ResetDefaults apply the same values: the static DefaultPrimary and
/// DefaultSecondary and a width of 5f. Because the fields are internal, code in the same assembly
/// can also change them directly.
/// </summary>
internal sealed class ViewSettings
{
	public ViewSettings()
	{
		this.Initialize();
	}

	private void Initialize()
	{
		this.Primary = ViewSettings.DefaultPrimary;
		this.Secondary = ViewSettings.DefaultSecondary;
		this.LineWidth = 5f;
	}

	public BrushRef GetPrimary()
	{
		return this.Primary;
	}

	public void SetPrimary(BrushRef value)
	{
		this.Primary = value;
	}

	public CodeIndex GetSecondary()
	{
		return this.Secondary;
	}

	public void SetSecondary(CodeIndex value)
	{
		this.Secondary = value;
	}

	public float GetLineWidth()
	{
		return this.LineWidth;
	}

	public void SetLineWidth(float value)
	{
		this.LineWidth = value;
	}

	public void ResetDefaults()
	{
		this.Primary = ViewSettings.DefaultPrimary;
		this.Secondary = ViewSettings.DefaultSecondary;
		this.LineWidth = 5f;
	}

	public static readonly BrushRef DefaultPrimary;

	public static readonly CodeIndex DefaultSecondary;

	internal BrushRef Primary;

	internal CodeIndex Secondary;

	internal float LineWidth;
}
