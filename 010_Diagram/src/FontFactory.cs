/*
 * Abstract source of fonts. Subclasses supply the font resolver and the default font. Both
 * TryCreateFont overloads ask the resolver, one with text and a warning callback and one by name
 * alone, and turn any exception into a null result. MeasureFont wraps the outcome, null included,
 * in a TextMeasurer with the requested size and style.
 */
using System.Drawing;

internal abstract class FontFactory
{
	protected abstract FontResolver2 GetFontSource();

	internal abstract FontFace CreateFont(FontStyle style);

	public virtual FontFace TryCreateFont(string name, FontStyle style, string text, Aspose.Diagram.IWarningCallback callback)
	{
		FontFace font = null;
		try
		{
			font = this.GetFontSource().ResolveFont(name, style, text, callback);
		}
		catch
		{
			font = null;
		}
		return font;
	}

	protected FontFactory()
	{
	}

	[ConditionalWriteAttribute(true)]
	internal abstract FontFace GetDefaultFont();

	public TextMeasurer MeasureFont(string name, float size, FontStyle style)
	{
		// This overload passes no sample text and no warning callback.
		return this.MeasureFont(name, size, style, null, null);
	}

	public TextMeasurer MeasureFont(string name, float size, FontStyle style, string text, Aspose.Diagram.IWarningCallback callback)
	{
		return new TextMeasurer(size, style, this.TryCreateFont(name, style, text, callback));
	}

	[ConditionalWriteAttribute(true)]
	public virtual FontFace TryCreateFont(string name, FontStyle style)
	{
		FontFace font = null;
		try
		{
			font = this.GetFontSource().FindFontByName(name, style);
		}
		catch
		{
			font = null;
		}
		return font;
	}
}
