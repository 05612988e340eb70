/// <summary>
/// Render settings with get and set pairs for double width and height and for visibility. It also
/// has a style, an IBounds transform, and Apply for oac settings.
/// </summary>
internal interface IRenderSettings
{
	void Apply(oac settings);

	Source GetStyle();

	double GetWidth();

	void SetWidth(double value);

	double GetHeight();

	void SetHeight(double value);

	IBounds GetTransform();

	bool IsVisible();

	void SetVisible(bool value);
}
