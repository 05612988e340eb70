namespace DraneZo.Plugins
{
  using DraneZo.Forms;

  /// <summary>
  /// Represents field create options.
  /// </summary>
  public abstract class FieldCreateOptions : FieldOptions
  {
    /// <summary>
    /// Stored behind internal accessors rather than public properties, so callers outside the
    /// assembly fix page and rectangle only through the constructor.
    /// </summary>
    private int pageNum;
    private Rectangle rect;

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldCreateOptions"/> class.
    /// </summary>
    /// <param name="pageNum">The page number.</param>
    /// <param name="rect">The rectangle.</param>
    protected FieldCreateOptions(int pageNum, Rectangle rect)
    {
      // No range or null check is made here; an invalid page number or a null rectangle is
      // accepted and only surfaces when the field is added to a document.
      this.SetPageNum(pageNum);
      this.SetRect(rect);
    }

    internal int GetPageNum()
    {
      return this.pageNum;
    }

    internal void SetPageNum(int value)
    {
      this.pageNum = value;
    }

    internal Rectangle GetRect()
    {
      return this.rect;
    }

    internal void SetRect(Rectangle value)
    {
      this.rect = value;
    }
  }
}
