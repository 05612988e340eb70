/*
 * Holds the position, placement, lock, print and link settings of one drawing object, tied to a
 * shape and a sheet index. The getter and setter pairs only store and return fields. ApplyOptions
 * fills several of the same fields from a declaration string. It parses the string into name and
 * value pairs and converts lengths to pixels with the integer it is passed.
 */
using System;
using System.IO;
using Aspose.Cells.Drawing;

internal sealed class AnchorRecord
{
	private Stream imageStream;

	private string altText;

	private string hyperlink;

	private string name;

	/// <summary>
	/// The four offsets start at -100000 rather than 0, and keep that value until a setter or
	/// ApplyOptions replaces it.
	/// </summary>
	private int topOffset = -100000;

	private int leftOffset = -100000;

	private int bottomOffset = -100000;

	private int rightOffset = -100000;

	private PlacementType placement = PlacementType.MoveAndSize;

	private bool isLocked = true;

	private bool isPrintable = true;

	internal bool isVisible;

	/// <summary>
	/// Stays -1 when the parameterless constructor is used; ApplyOptions can overwrite it.
	/// </summary>
	internal int sheetIndex = -1;

	internal Shape shape;

	internal string linkTarget;

	internal int imageIndex = -1;

	/// <summary>
	/// Written only by ApplyOptions, and only with a non-negative pixel value; it starts at 0.
	/// </summary>
	internal int styleSize;

	/// <summary>
	/// Binds the record to an existing shape and the sheet index e; offsets and flags keep their
	/// field defaults.
	/// </summary>
	internal AnchorRecord(Shape c, int e)
	{
		sheetIndex = e;
		shape = c;
	}

	/// <summary>
	/// Leaves shape null and sheetIndex at -1.
	/// </summary>
	internal AnchorRecord()
	{
		sheetIndex = -1;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string c)
	{
		name = c;
	}

	public Stream GetImageStream()
	{
		return imageStream;
	}

	public void SetImageStream(Stream c)
	{
		imageStream = c;
	}

	public string GetAltText()
	{
		return altText;
	}

	public void SetAltText(string c)
	{
		altText = c;
	}

	public string GetHyperlink()
	{
		return hyperlink;
	}

	public void SetHyperlink(string c)
	{
		hyperlink = c;
	}

	public int GetTopOffset()
	{
		return topOffset;
	}

	public void SetTopOffset(int c)
	{
		topOffset = c;
	}

	public int GetLeftOffset()
	{
		return leftOffset;
	}

	public void SetLeftOffset(int c)
	{
		leftOffset = c;
	}

	public int GetBottomOffset()
	{
		return bottomOffset;
	}

	public void SetBottomOffset(int c)
	{
		bottomOffset = c;
	}

	public int GetRightOffset()
	{
		return rightOffset;
	}

	public void SetRightOffset(int c)
	{
		rightOffset = c;
	}

	public PlacementType GetPlacement()
	{
		return placement;
	}

	public void SetPlacement(PlacementType c)
	{
		placement = c;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool c)
	{
		isLocked = c;
	}

	public bool GetIsPrintable()
	{
		return isPrintable;
	}

	public void SetIsPrintable(bool c)
	{
		isPrintable = c;
	}

	/// <summary>
	/// Does nothing for a null or empty c. Each parsed name is lower-cased before it is compared,
	/// and declarations whose names match no branch are ignored. When a name repeats, a later
	/// accepted value overwrites an earlier one.
	/// </summary>
	internal void ApplyOptions(string c, int e)
	{
		if (string.IsNullOrEmpty(c))
		{
			return;
		}
		SettingsParser val = new SettingsParser();
		val.SetSourceText(c);
		foreach (CssDeclaration item in val.ParseAll())
		{
			string text = item.biqj().ToLower();
			if (text == StringTable.xjd(-301256273))
			{
				// The left and top offsets take any converted result, including negatives, unlike
				// the conditional branches below.
				SetLeftOffset((int)CssValueFormatter.ParseLengthPixels(e, item.biqk(), -1));
			}
			else if (text == StringTable.xjd(-301265001))
			{
				int num4 = (int)CssValueFormatter.ParseLengthPixels(e, item.biqk(), -1);
				// Zero is accepted here, but a negative result is dropped and styleSize keeps its
				// previous value.
				if (num4 >= 0)
				{
					styleSize = num4;
				}
			}
			else if (text == StringTable.xjd(-301406199))
			{
				// The raw value text is stored without any parsing.
				linkTarget = item.biqk();
			}
			else if (text == StringTable.xjd(-301208695))
			{
				int num3 = (int)CssValueFormatter.ParseLengthPixels(e, item.biqk(), -1);
				// Only strictly positive lengths replace the bottom offset; 0 or a negative result
				// leaves it unchanged.
				if (num3 > 0)
				{
					SetBottomOffset(num3);
				}
			}
			else if (text == StringTable.xjd(-301265948))
			{
				// The value becomes the sheet index only when DoubleFormatter.stt accepts it;
				// otherwise sheetIndex is left as it was.
				if (DoubleFormatter.stt(item.biqk()))
				{
					sheetIndex = NumberFormatter.apee(item.biqk());
				}
			}
			else if (text == StringTable.xjd(-301256308))
			{
				SetTopOffset((int)CssValueFormatter.ParseLengthPixels(e, item.biqk(), -1));
			}
			else if (text == "height")
			{
				int num5 = (int)CssValueFormatter.ParseLengthPixels(e, item.biqk(), -1);
				if (num5 > 0)
				{
					SetRightOffset(num5);
				}
			}
		}
	}
}
