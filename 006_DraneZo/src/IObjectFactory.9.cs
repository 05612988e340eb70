/// <summary>
/// Creates a FontInfo from a FontSource through its single method.
/// </summary>
internal interface IObjectFactory
{
	FontInfo CreateFont(FontSource source);
}
