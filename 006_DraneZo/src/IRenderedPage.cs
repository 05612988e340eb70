/// <summary>
/// Edit target that adds an integer size, per-axis DPI, item arrays and a validity check.
/// </summary>
internal interface IRenderedPage : IEditTarget, IRenderStyle, global::System.IDisposable
{
	int Width();

	int Height();

	mqs[] Pages();

	mqs[] Tables();

	float DpiX();

	float DpiY();

	tza[] Fonts();

	keh Origin();

	keh Size();

	bool IsValid();
}
