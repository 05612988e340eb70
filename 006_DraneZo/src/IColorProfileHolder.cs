/// <summary>
/// Exposes a read-only LayoutFlow value plus a LayoutContainer2 value that can be read and written.
/// </summary>
internal interface IColorProfileHolder
{
	EnumNameParser.LayoutFlow GetColorProfile();
	LayoutContainer2 GetRenderingIntent();
	void SetRenderingIntent(LayoutContainer2 intent);
}
