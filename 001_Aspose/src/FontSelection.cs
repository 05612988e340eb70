/*
 * Chooses between the primary font metrics built in the constructor and secondary metrics built on
 * demand. SetFont only records the request, and LoadSecondaryMetrics later decides whether the
 * primary set still fits or which secondary set to use.
 */
using System.Drawing;

internal sealed class FontSelection : TextFitter
{
	private string requestedName;

	private int requestedSize;

	private FontStyle currentStyle;

	private bool usePrimary = true;

	private double availableLength;

	public FontSelection(string fontName, int fontSize, FontStyle fontStyle, bool statusChangeEnabled)
		: base(statusChangeEnabled)
	{
		primaryMetrics = new FontMetrics2(fontName, fontSize, fontStyle, true, null);
		currentStyle = fontStyle;
		ComputePrimaryScale();
	}

	public void SetFont(string fontNewName, int fontNewSize, FontStyle fontNewStyle)
	{
		usePrimary = false;
		requestedName = fontNewName;
		requestedSize = fontNewSize;
		currentStyle = fontNewStyle;
	}

	protected override bool UsePrimaryMetrics()
	{
		return usePrimary;
	}

	protected override void LoadPrimaryMetrics()
	{
	}

	/// <summary>
	/// With no name, primary is used. A primary match on name and style (azzh) and on size (azzi)
	/// keeps primary, and a secondary matching all three is kept as it is. Otherwise new secondary
	/// metrics are built from the azzk value of the old secondary when it has one, else from the
	/// primary's, and ComputeSecondaryScale runs after each build.
	/// </summary>
	protected override void LoadSecondaryMetrics()
	{
		if (requestedName == null)
		{
			usePrimary = true;
		}
		else if (primaryMetrics.azzh(requestedName, currentStyle))
		{
			if (primaryMetrics.azzi() == requestedSize)
			{
				usePrimary = true;
			}
			else
			{
				if (secondaryMetrics != null && secondaryMetrics.azzh(requestedName, currentStyle))
				{
					if (secondaryMetrics.azzi() == requestedSize)
					{
						return;
					}
					if (secondaryMetrics.azzk() != null)
					{
						secondaryMetrics = new FontMetrics2(requestedName, requestedSize, currentStyle, secondaryMetrics.azzk());
						ComputeSecondaryScale();
						return;
					}
				}
				primaryMetrics.azzk();
				secondaryMetrics = new FontMetrics2(requestedName, requestedSize, currentStyle, primaryMetrics.azzk());
				ComputeSecondaryScale();
			}
		}
		else
		{
			secondaryMetrics = new FontMetrics2(requestedName, requestedSize, currentStyle, primaryMetrics.azzk());
			ComputeSecondaryScale();
		}
	}

	public override double GetAvailableLength()
	{
		return availableLength;
	}

	public void SetZoom(double d)
	{
		availableLength = d;
	}
}
