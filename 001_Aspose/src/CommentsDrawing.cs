/*
 * Exposes the workbook's StyleCollection2 as a StyleTable for a sheet reader and passes lookups
 * straight through. AddStyle tracks the highest index seen since construction. For a style that
 * lands above it, AddStyle checks the workbook limit, registers the font and number format with
 * the worksheets, and applies the style to the reader context.
 */
using Aspose.Cells;

internal sealed class CommentsDrawing : StyleTable
{
	private readonly SheetReaderContext context;

	private readonly StyleCollection2 styles;

	private readonly int initialCount;

	private int lastIndex;

	internal CommentsDrawing(SheetReaderContext readerContext)
	{
		this.context = readerContext;
		this.styles = (StyleCollection2)readerContext.workbookContext.bcdx.Worksheets.cjfi();
		this.initialCount = this.styles.Count;
		this.lastIndex = this.initialCount - 1;
	}

	internal int NextIndex()
	{
		if (this.lastIndex <= this.initialCount)
		{
			return -1;
		}
		return this.initialCount;
	}

	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	public Style GetStyle(int index)
	{
		return this.styles.GetStyle(index);
	}

	public void SetStyle(int index, Style style)
	{
		this.styles.SetStyle(index, style);
	}

	public Style GetStyleByName(string name)
	{
		return this.styles.GetStyle(name);
	}

	public int IndexOfName(string name)
	{
		return this.styles.IndexOfName(name);
	}

	public int IndexOfStyle(int index)
	{
		return this.styles.IndexOfXf(index);
	}

	public int Count
	{
		get
		{
			return this.styles.Count;
		}
	}

	public int AddStyle(Style style)
	{
		int index = this.styles.GetOrAddStyle(style);
		// GetOrAddStyle can return an existing index, and only an index above lastIndex triggers
		// the extra setup. With 20 styles at the start, index 20 goes through the setup while
		// index 5 is returned directly.
		if (index > this.lastIndex)
		{
			// An index at or beyond the workbook context's bcdu limit throws Limitation before
			// lastIndex moves.
			if (index >= this.context.workbookContext.bcdu)
			{
				throw new CellsException(ExceptionType.Limitation, "Enough space cannot be found to add the formats.");
			}
			this.lastIndex = index;
			style = this.styles.GetStyle(index);
			Font font = style.chzd();
			if (font != null)
			{
				this.context.worksheets.cjfg().ajdw(font);
			}
			// Only when Number is 0 and chzg gives non-empty text is that text passed through cjfj
			// and stored back on the style with chys.
			if (style.Number == 0)
			{
				string text = style.chzg();
				if (!string.IsNullOrEmpty(text))
				{
					style.chys(this.context.worksheets.cjfj(text));
				}
			}
			this.context.ApplyStyle(style, index);
		}
		return index;
	}

	public int AddStyleCopy(Style style, CopyOptions options)
	{
		return this.AddStyle(style);
	}

	public int AddStyleCopyFlag(Style style, bool flag, CopyOptions options)
	{
		return -1;
	}
}
