/*
 * Holds seven viewer settings and fills them from the child elements of one XML node. Load creates
 * an empty instance, and ReadChildren walks the node's direct children, matching each LocalName
 * regardless of case and handing it to a reader or parser. The readers map known text values to
 * enum members and ignore anything else. Settings that never appear, or whose text matches
 * nothing, keep their defaults (zero enum value, false or null). A repeated element overwrites the
 * earlier one.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class ViewerConfig
{
	private PageLayout3 layout;

	private ScaleMode scale;

	private PrintMode printMode;

	private bool showToolbar;

	private bool showStatus;

	private bool hideCursor;

	/// <summary>
	/// Holds either a PageFitMode from a "Layout" element or a double from a "BlurWidth" element,
	/// whichever comes later in document order. It is null if neither appears, so callers of
	/// GetZoomFit must check the runtime type.
	/// </summary>
	private object zoomFit;

	internal PageLayout3 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(PageLayout3 value)
	{
		layout = value;
	}

	internal ScaleMode GetScale()
	{
		return scale;
	}

	internal void SetScale(ScaleMode value)
	{
		scale = value;
	}

	internal PrintMode GetPrintMode()
	{
		return printMode;
	}

	internal void SetPrintMode(PrintMode value)
	{
		printMode = value;
	}

	internal bool GetShowToolbar()
	{
		return showToolbar;
	}

	internal void SetShowToolbar(bool value)
	{
		showToolbar = value;
	}

	internal bool GetShowStatus()
	{
		return showStatus;
	}

	internal void SetShowStatus(bool value)
	{
		showStatus = value;
	}

	internal bool GetHideCursor()
	{
		return hideCursor;
	}

	internal void SetHideCursor(bool value)
	{
		hideCursor = value;
	}

	internal object GetZoomFit()
	{
		return zoomFit;
	}

	internal void SetZoomFit(object value)
	{
		zoomFit = value;
	}

	/// <summary>
	/// Only the children of node are read; the node's own name and attributes are not checked.
	/// </summary>
	internal static ViewerConfig Load(XmlNode node)
	{
		ViewerConfig config = new ViewerConfig();
		ReadChildren(node, config);
		return config;
	}

	/// <summary>
	/// Compares InnerText against fixed names, ignoring case. "Height" maps to PageLayout3.Default,
	/// and text matching no branch leaves the layout unchanged.
	/// </summary>
	private static void ReadLayout(ViewerConfig config, XmlNode node)
	{
		if (node.InnerText.Equals("Height", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.Default);
		}
		else if (node.InnerText.Equals("Width", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.Width);
		}
		else if (node.InnerText.Equals("HeightWidth", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.HeightWidth);
		}
		else if (node.InnerText.Equals("ActualRatio", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.ActualRatio);
		}
		else if (node.InnerText.Equals("ExtraPage", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.ExtraPage);
		}
		else if (node.InnerText.Equals("MergeRegion", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.MergeRegion);
		}
		else if (node.InnerText.Equals("Slice", StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.Slice);
		}
		else if (node.InnerText.Equals(StringDecoder2.GetString(1580953345), StringComparison.OrdinalIgnoreCase))
		{
			config.SetLayout(PageLayout3.Custom);
		}
	}

	private static void ReadScale(ViewerConfig config, XmlNode node)
	{
		// "Top" maps to ScaleMode.Default; unmatched text leaves the scale unchanged.
		if (node.InnerText.Equals("Top", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Default);
		}
		else if (node.InnerText.Equals("Bottom", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Bottom);
		}
		else if (node.InnerText.Equals("Left", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Left);
		}
		else if (node.InnerText.Equals("Right", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Right);
		}
		else if (node.InnerText.Equals("Edged", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Edged);
		}
		else if (node.InnerText.Equals("Equal", StringComparison.OrdinalIgnoreCase))
		{
			config.SetScale(ScaleMode.Equal);
		}
	}

	/// <summary>
	/// Only "Any" and "First" are recognised; any other text keeps the current print mode.
	/// </summary>
	private static void ReadPrintMode(ViewerConfig config, XmlNode node)
	{
		if (node.InnerText.Equals("Any", StringComparison.OrdinalIgnoreCase))
		{
			config.SetPrintMode(PrintMode.Any);
		}
		else if (node.InnerText.Equals("First", StringComparison.OrdinalIgnoreCase))
		{
			config.SetPrintMode(PrintMode.First);
		}
	}

	/// <summary>
	/// Stores the enum boxed in the object field, replacing any double set earlier from a BlurWidth
	/// element.
	/// </summary>
	private static void ReadZoomFit(ViewerConfig config, XmlNode node)
	{
		if (node.InnerText.Equals("Default", StringComparison.OrdinalIgnoreCase))
		{
			config.SetZoomFit(PageFitMode.Default);
		}
		else if (node.InnerText.Equals("FitHeight", StringComparison.OrdinalIgnoreCase))
		{
			config.SetZoomFit(PageFitMode.FitHeight);
		}
		else if (node.InnerText.Equals("FitWidth", StringComparison.OrdinalIgnoreCase))
		{
			config.SetZoomFit(PageFitMode.FitWidth);
		}
		else if (node.InnerText.Equals("FitRect", StringComparison.OrdinalIgnoreCase))
		{
			config.SetZoomFit(PageFitMode.FitRect);
		}
	}

	private static void ReadChildren(XmlNode node, ViewerConfig config)
	{
		// ChildNodes also yields text and comment nodes. Their LocalName begins with '#', so they
		// match no branch and are skipped.
		foreach (XmlNode child in node.ChildNodes)
		{
			// Element names map to settings exactly as written here: Action to layout, Corner to
			// scale, Page to print mode, ShrinkToFit to showToolbar, SharpenSlices to showStatus,
			// CorrectSlices to hideCursor, and both BlurWidth and Layout to zoomFit.
			if (child.LocalName.Equals("Action", StringComparison.OrdinalIgnoreCase))
			{
				ReadLayout(config, child);
			}
			else if (child.LocalName.Equals("Corner", StringComparison.OrdinalIgnoreCase))
			{
				ReadScale(config, child);
			}
			else if (child.LocalName.Equals("Page", StringComparison.OrdinalIgnoreCase))
			{
				ReadPrintMode(config, child);
			}
			else if (child.LocalName.Equals("ShrinkToFit", StringComparison.OrdinalIgnoreCase))
			{
				// bool.TryParse accepts only "true" or "false" in any letter case. Text such as
				// "1" or "yes" leaves the flag unchanged.
				if (bool.TryParse(child.InnerText, out var result))
				{
					config.SetShowToolbar(result);
				}
			}
			else if (child.LocalName.Equals("SharpenSlices", StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(child.InnerText, out var result2))
				{
					config.SetShowStatus(result2);
				}
			}
			else if (child.LocalName.Equals("CorrectSlices", StringComparison.OrdinalIgnoreCase))
			{
				if (bool.TryParse(child.InnerText, out var result3))
				{
					config.SetHideCursor(result3);
				}
			}
			else if (child.LocalName.Equals("BlurWidth", StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint alone permits only digits and one '.', with the invariant
				// culture fixing '.' as the separator. "1.5" parses, but "-1", "1,000", "2e3" and
				// " 1.5" fail and are ignored.
				if (double.TryParse(child.InnerText, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result4))
				{
					// Stored as a boxed double in the same field that a Layout element fills with
					// an enum.
					config.SetZoomFit(result4);
				}
			}
			else if (child.LocalName.Equals("Layout", StringComparison.OrdinalIgnoreCase))
			{
				ReadZoomFit(config, child);
			}
		}
	}
}
