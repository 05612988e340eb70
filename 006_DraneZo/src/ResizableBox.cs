using System.Drawing;

/// <summary>
/// A box with a size, an index fixed at construction, a level and a lock flag. Visitors see it
/// through VisitPage and EndVisitPage.
/// </summary>
[System.Serializable]
internal class ResizableBox : Container3
{
	private readonly int index;
	private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
	bool locked;
	int level;

	/// <summary>
	/// Initializes a new instance with the specified size and index.
	/// </summary>
	/// <param name="size">Box size.</param>
	/// <param name="index">Index of the box.</param>
	public ResizableBox(System.Drawing.SizeF size, int index)
	{
		this.size = size;
		this.index = index;
	}

	/// <summary>
	/// Gets or sets the size.
	/// </summary>
	public System.Drawing.SizeF GetSize()
	{
		return this.size;
	}
	public void SetSize(SizeF value)
	{
		this.size = value;
	}

	public float GetWidth()
	{
		return this.size.Width;
	}

	public float GetHeight()
	{
		return this.size.Height;
	}

	public int GetRoundedWidth()
	{
		return UnitConverter2.RoundToInt(GetWidth());
	}

	public int GetRoundedHeight()
	{
		return UnitConverter2.RoundToInt(GetHeight());
	}

	public int GetIndex()
	{
		return this.index;
	}

	public int GetLevel()
	{
		return this.level;
	}

	public void SetLevel(int value)
	{
		this.level = value;
	}

	public bool IsLocked()
	{
		return this.locked;
	}
	public void SetLocked(bool value)
	{
		this.locked = value;
	}

	/// <exclude/>
	public override void Accept(PageRenderer5 dwg)
	{
		dwg.VisitPage(this);
		// VisitPage and EndVisitPage stay paired when a RenderException escapes the children. The
		// exception is rethrown after the closing call, so the visitor never sees an unclosed
		// page. Other exception types skip EndVisitPage.
		try
		{
			base.Accept(dwg);
		}
		catch (RenderException)
		{
			dwg.EndVisitPage(this);
			throw;
		}
		dwg.EndVisitPage(this);
	}

	/// <exclude/>
	public override void Accept(ElementVisitor v)
	{
		v.VisitPage(this);
		try
		{
			base.Accept(v);
		}
		catch (RenderException)
		{
			v.EndVisitPage(this);
			throw;
		}
		v.EndVisitPage(this);
	}

	/// <summary>
	/// Marks the drawing object as modified.
	/// </summary>
	public void Flush()
	{
		this.ClearAll();
	}
}
