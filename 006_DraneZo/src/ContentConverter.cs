/// <summary>
/// Base for converters that turn an IElementNode into an IPainter2. Subclasses supply the whole
/// conversion.
/// </summary>
internal abstract class ContentConverter
{
	internal abstract IPainter2 Convert(IElementNode node);
}
