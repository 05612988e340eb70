/*
 * Mutable holder for a title, a subtitle, a position and size as doubles, and an ArrayList of
 * items, each read and written through paired get and set methods that do no checking.
 */
using System.Collections;

internal sealed class PrintSettings
{
	public PrintSettings()
	{
	}

	internal string GetTitle()
	{
		return this.title;
	}

	internal void SetTitle(string value)
	{
		this.title = value;
	}

	internal string GetSubtitle()
	{
		return this.subtitle;
	}

	internal void SetSubtitle(string value)
	{
		this.subtitle = value;
	}

	internal double GetLeft()
	{
		return this.left;
	}

	internal void SetLeft(double value)
	{
		this.left = value;
	}

	internal double GetTop()
	{
		return this.top;
	}

	internal void SetTop(double value)
	{
		this.top = value;
	}

	internal double GetWidth()
	{
		return this.width;
	}

	internal void SetWidth(double value)
	{
		this.width = value;
	}

	internal double GetHeight()
	{
		return this.height;
	}

	internal void SetHeight(double value)
	{
		this.height = value;
	}

	internal ArrayList GetItems()
	{
		return this.items;
	}

	/// <summary>
	/// Keeps the caller's list reference, so later changes to that list are visible through
	/// GetItems.
	/// </summary>
	internal void SetItems(ArrayList value)
	{
		this.items = value;
	}

	private string title;

	private string subtitle;

	private double left;

	private double top;

	private double width;

	private double height;

	private ArrayList items;
}
