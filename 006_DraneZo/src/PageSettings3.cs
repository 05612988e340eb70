/*
 * Page settings that hold background, paper, header and footer layouts plus zoom, theme, layout
 * flags, a lock flag and an active flag. Paper and the header/footer pair exclude each other:
 * SetMargins stores both margins and clears the paper, while SetPaper stores the paper and clears
 * both margins. A new instance starts with a 210 by 297 paper, theme None and the active flag set.
 * Clone copies every field, then gives the copy its own clones of each non-null layout.
 * ActivationAccess reads and writes the active flag from outside.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Settings)]
internal sealed class PageSettings3
{
	private PageLayout2 background;

	private PageLayout2 paper;

	private PageLayout2 header;

	private PageLayout2 footer;

	private float zoom;

	private bool isActive;

	private CssRuleMode theme;

	private GlyphFlags layout;

	private bool locked;

	internal PageSettings3()
	{
		this.paper = PageSettings3.CreateDefaultPaper();
		this.SetTheme(CssRuleMode.None);
		this.isActive = true;
	}

	public CssRuleMode GetTheme()
	{
		return this.theme;
	}

	public void SetTheme(CssRuleMode value)
	{
		this.theme = value;
	}

	public GlyphFlags GetLayout()
	{
		return this.layout;
	}

	public void SetLayout(GlyphFlags value)
	{
		this.layout = value;
	}

	public bool GetLocked()
	{
		return this.locked;
	}

	public void SetLocked(bool value)
	{
		this.locked = value;
	}

	public float GetZoom()
	{
		return this.zoom;
	}

	public void SetZoom(float value)
	{
		// Zoom must lie in the range 0 to 1, both ends included; values outside it throw
		// ArgumentException and leave the old zoom in place.
		if (value > 1f || value < 0f)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580290078), StringDecoder2.GetString(1580290097));
		}
		this.zoom = value;
	}

	public void SetMargins(PageLayout2 header, PageLayout2 footer)
	{
		// Both arguments are checked before either is stored, so a null argument leaves all three
		// layouts unchanged.
		ArgumentGuard.ThrowIfNull(header, StringDecoder2.GetString(1580290240));
		ArgumentGuard.ThrowIfNull(footer, StringDecoder2.GetString(1580290257));
		this.header = header;
		this.footer = footer;
		this.paper = null;
	}

	public PageLayout2 GetHeader()
	{
		return this.header;
	}

	public PageLayout2 GetFooter()
	{
		return this.footer;
	}

	public PageLayout2 GetPaper()
	{
		return this.paper;
	}

	public void SetPaper(PageLayout2 value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
		this.paper = value;
		this.header = null;
		this.footer = null;
	}

	public PageLayout2 GetBackground()
	{
		return this.background;
	}

	public void SetBackground(PageLayout2 value)
	{
		this.background = value;
	}

	internal PageSettings3 Clone()
	{
		// MemberwiseClone copies the value fields and the layout references; the code below
		// replaces each non-null reference so the copy shares no layout with the original.
		PageSettings3 copy = (PageSettings3)base.MemberwiseClone();
		if (this.background != null)
		{
			copy.background = this.background.CloneLayout();
		}
		if (this.paper != null)
		{
			copy.paper = this.paper.CloneLayout();
		}
		if (this.header != null)
		{
			copy.header = this.header.CloneLayout();
		}
		if (this.footer != null)
		{
			copy.footer = this.footer.CloneLayout();
		}
		return copy;
	}

	internal static PageLayout2 CreateDefaultPaper()
	{
		return new PageLayout2(new LineSegment2(Measurement.CreateHzmSecond(210.0), Measurement.CreateHzmSecond(297.0)));
	}

	internal static class ActivationAccess
	{
		public static bool GetIsActive(PageSettings3 settings)
		{
			return settings.isActive;
		}

		public static void SetIsActive(PageSettings3 settings, bool value)
		{
			settings.isActive = value;
		}
	}
}
