/*
 * Holds one page's layout settings: orientation, style, visibility, scale, an auto-fit flag and
 * placement boxes. A layout uses either a single page box or a source and target pair. SetPageBox
 * clears the pair and SetBoxes clears the page box, so only one form is set at a time. A new
 * layout starts in portrait with auto-fit on and a 210 by 297 millimetre page box.
 */
using System;
using System.Runtime.InteropServices;

[Priority(PriorityLevel.High)]
[ComVisible(true)]
internal sealed class PageLayout4
{
	private PagePlacement contentBox;

	private PagePlacement pageBox;

	private PagePlacement sourceBox;

	private PagePlacement targetBox;

	/// <summary>
	/// Starts at 0 because the constructor never sets it; SetScale keeps it between 0 and 1.
	/// </summary>
	private float scale;

	private bool autoFit;

	private PageOrientation orientation;

	private PageStyle style;

	private bool hidden;

	internal PageLayout4()
	{
		pageBox = CreateDefaultBox();
		SetOrientation(PageOrientation.Portrait);
		autoFit = true;
	}

	public PageOrientation GetOrientation()
	{
		return orientation;
	}

	public void SetOrientation(PageOrientation value)
	{
		orientation = value;
	}

	public PageStyle GetStyle()
	{
		return style;
	}

	public void SetStyle(PageStyle value)
	{
		style = value;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetHidden(bool value)
	{
		hidden = value;
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float value)
	{
		// Both ends are allowed, so 0 and 1 pass, while 1.01 or -0.1 throw ArgumentException.
		if ((double)value > 1.0 || (double)value < 0.0)
		{
			throw new ArgumentException(StringTable5.Lookup(-845089676), StringTable5.Lookup(-845089765));
		}
		scale = value;
	}

	public void SetBoxes(PagePlacement source, PagePlacement target)
	{
		ArgumentGuard.ThrowIfNull(source, StringTable5.Lookup(-845089750));
		ArgumentGuard.ThrowIfNull(target, StringTable5.Lookup(-845089733));
		sourceBox = source;
		targetBox = target;
		pageBox = null;
	}

	public PagePlacement GetSourceBox()
	{
		return sourceBox;
	}

	public PagePlacement GetTargetBox()
	{
		return targetBox;
	}

	public PagePlacement GetPageBox()
	{
		return pageBox;
	}

	public void SetPageBox(PagePlacement value)
	{
		ArgumentGuard.ThrowIfNull(value, StringTable5.Lookup(-844755475));
		pageBox = value;
		sourceBox = null;
		targetBox = null;
	}

	public PagePlacement GetContentBox()
	{
		return contentBox;
	}

	public void SetContentBox(PagePlacement value)
	{
		contentBox = value;
	}

	internal PageLayout4 DeepCopy()
	{
		// MemberwiseClone copies the flags, scale and enum fields, and each non-null box is then
		// replaced with the result of its Clone, so boxes can be changed on the copy without
		// reassigning them on this layout.
		PageLayout4 copy = (PageLayout4)MemberwiseClone();
		if (contentBox != null)
		{
			copy.contentBox = contentBox.Clone();
		}
		if (pageBox != null)
		{
			copy.pageBox = pageBox.Clone();
		}
		if (sourceBox != null)
		{
			copy.sourceBox = sourceBox.Clone();
		}
		if (targetBox != null)
		{
			copy.targetBox = targetBox.Clone();
		}
		return copy;
	}

	internal static PagePlacement CreateDefaultBox()
	{
		return new PagePlacement(new Frame2(UnitConverter4.MillimetersToPoints(210.0), UnitConverter4.MillimetersToPoints(297.0)));
	}

	/// <summary>
	/// Reads and writes the private auto-fit flag through static methods that take the layout
	/// explicitly.
	/// </summary>
	internal static class PageLayoutExtensions
	{
		public static bool GetAutoFit(PageLayout4 layout)
		{
			return layout.autoFit;
		}

		public static void SetAutoFit(PageLayout4 layout, bool value)
		{
			layout.autoFit = value;
		}
	}
}
