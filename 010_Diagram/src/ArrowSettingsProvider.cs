/*
 * Exposes arrow and source values from two held objects: each arrow getter calls GetArrowStyle on
 * arrowSettings anew and reads one value from the result, and each source getter forwards to one
 * method of textOptions.
 */
using Aspose.Diagram;

internal sealed class ArrowSettingsProvider
{
	private ArrowSettings arrowSettings;
	private TextOptions textOptions;

	public ArrowSettingsProvider(ArrowSettings arrowSettings, TextOptions textOptions)
	{
		this.arrowSettings = arrowSettings;
		// A null textOptions leaves the field null, so the source getters then throw
		// NullReferenceException while the arrow getters still work.
		if (textOptions != null)
		{
			this.textOptions = textOptions;
		}
	}

	internal int GetBeginArrow()
	{
		return arrowSettings.GetArrowStyle().xav();
	}

	internal int GetEndArrow()
	{
		return arrowSettings.GetArrowStyle().xax();
	}

	internal int GetBeginArrowType()
	{
		return arrowSettings.GetArrowStyle().xaz();
	}

	internal ArrowSizeValue GetBeginArrowSize()
	{
		return arrowSettings.GetArrowStyle().xaw();
	}

	internal ArrowSizeValue GetEndArrowSize()
	{
		return arrowSettings.GetArrowStyle().xay();
	}

	internal int GetArrowFlags()
	{
		return arrowSettings.GetArrowStyle().xau();
	}

	internal int GetSourceIndex()
	{
		return textOptions.Size();
	}

	internal SourceSheet GetSourceSheet()
	{
		return textOptions.Alignment();
	}

	internal ThemedShapeStyle GetSourceRecord()
	{
		return textOptions.Brush();
	}

	internal SourceNode GetSourceNode()
	{
		return textOptions.Bullet();
	}

	internal SourceStyle GetSourceStyle()
	{
		return textOptions.Decoration();
	}
}
