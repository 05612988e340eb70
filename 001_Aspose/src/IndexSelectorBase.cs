/// <summary>
/// Wraps a Cursor2 and shows only the wrapped columns listed in indices, in that order: column c of
/// this view is wrapped column indices[c], and a linear index is row * indices.Length + column. The
/// bounds (first and last row, lowest and highest selected position) are computed lazily by
/// ComputeBounds and then cached, with bit 0x80 of layoutFlags marking them as known. ResetRange
/// sets that bit with every bound at -1, which means the view holds no data. InitializeRange and
/// TryExtendRange compare the wrapped cursor's populated column span with indices so that a view
/// with no reachable data is detected before any full scan.
/// </summary>
internal abstract class IndexSelectorBase : ForwardingWrapper2
{
  /// <summary>
  /// Each entry must be a valid wrapped column, because ComputeBounds uses the entries as array
  /// indexes.
  /// </summary>
  protected readonly int[] indices;
  protected int currentIndex = -1;
  protected int firstPosition;
  protected int lastPosition;
  /// <summary>
  /// After ComputeBounds these hold positions within indices, but TryExtendRange first stores
  /// wrapped column numbers in them; a highestIndex above -1 also stops TryExtendRange from running
  /// again.
  /// </summary>
  protected int lowestIndex;
  protected int highestIndex = -1;
  protected int savedIndex = -1;
  /// <summary>
  /// These hold the wrapped cursor's populated column span and last row, or its full extent when it
  /// has no current element.
  /// </summary>
  protected int rangeMin;
  protected int rangeMax;
  protected int rangeLimit;
  protected int initialRangeMax;

  protected IndexSelectorBase(ValueKind6 kind, ValueKind4 valueKind, Cursor2 cursor, int[] selectedIndices, bool matchAny): base(cursor, kind, valueKind)
  {
    this.indices = selectedIndices;
    this.InitializeRange(matchAny);
  }

  protected IndexSelectorBase(IndexSelectorBase source, int flags, Cursor2 cursor): base(cursor, flags)
  {
    this.indices = source.indices;
    // With bit 0x80 set, the source's cached bounds are copied; otherwise the range is rebuilt,
    // and a PatternWalker source is treated as matchAny.
    if ((flags & 128 /*0x80*/) != 0)
    {
      this.firstPosition = source.firstPosition;
      this.lastPosition = source.lastPosition;
      this.lowestIndex = source.lowestIndex;
      this.highestIndex = source.highestIndex;
      this.savedIndex = source.savedIndex;
      this.rangeMin = source.rangeMin;
      this.rangeMax = source.rangeMax;
      this.rangeLimit = source.rangeLimit;
      this.initialRangeMax = source.initialRangeMax;
    }
    else
      this.InitializeRange(source is PatternWalker);
  }

  private void InitializeRange(bool matchAny)
  {
    Cursor2 wrapped = this.wrapped;
    if (wrapped.HasCurrent())
    {
      this.rangeMin = wrapped.FirstColumn();
      this.rangeMax = wrapped.LastColumn();
      this.rangeLimit = wrapped.LastRow();
      // A negative last row means the wrapped cursor holds no data, so the view is empty.
      if (this.rangeLimit < 0)
        this.ResetRange();
      else if (matchAny)
      {
        // For matchAny, the view is empty only if no index lies in [rangeMin, rangeMax]; for
        // example, indices {7, 2, 9} with a span of 3..6 reset the view. Otherwise indices are
        // treated as ascending, so only the first and last entries are compared.
        int index = this.indices[0];
        if (index < this.rangeMin || index > this.rangeMax)
        {
          bool noneInRange = true;
          for (int position = 1; position < this.indices.Length; ++position)
          {
            index = this.indices[position];
            if (index >= this.rangeMin && index <= this.rangeMax)
            {
              noneInRange = false;
              break;
            }
          }
          if (noneInRange)
            this.ResetRange();
        }
      }
      else if (this.indices[0] > this.rangeMax || this.indices[this.indices.Length - 1] < this.rangeMin)
        this.ResetRange();
    }
    else
    {
      this.rangeMin = 0;
      this.rangeMax = wrapped.Columns() - 1;
      this.rangeLimit = wrapped.Rows() - 1;
    }
    this.initialRangeMax = this.rangeMax;
  }

  protected bool TryExtendRange(bool matchAny)
  {
    // The result is true when the bounds are settled, either already known or now reset to empty,
    // and false when they are still undecided.
    if ((this.layoutFlags & 128 /*0x80*/) != 0)
      return true;
    if (this.highestIndex > -1 || !this.wrapped.HasCurrent())
      return false;
    this.highestIndex = this.wrapped.LastColumn();
    if (this.highestIndex < 0)
    {
      this.ResetRange();
      return true;
    }
    if (this.highestIndex == this.indices[0])
      return false;
    int position;
    // The wrapped data ends before the first index. With matchAny, any later index at or below
    // that end keeps the bounds undecided; for example, indices {5, 2} with a last column of 3
    // return false.
    if (this.highestIndex < this.indices[0])
    {
      if (matchAny)
      {
        for (position = 1; position < this.indices.Length; ++position)
        {
          if (this.indices[position] <= this.highestIndex)
            return false;
        }
      }
      this.ResetRange();
      return true;
    }
    this.lowestIndex = this.wrapped.FirstColumn();
    // This mirrors the check above for data that starts after the last index.
    if (this.lowestIndex > this.indices[this.indices.Length - 1])
    {
      if (matchAny)
      {
        for (position = this.indices.Length - 2; position > -1; --position)
        {
          if (this.indices[position] >= this.lowestIndex)
            return false;
        }
      }
      this.ResetRange();
      return true;
    }
    return false;
  }

  public override int CurrentColumn() => this.currentIndex;

  /// <summary>
  /// For example, wrapped row 2 and view column 1 with three indices give 2 * 3 + 1 = 7; HasIndex
  /// splits 7 back into row 2 and column 1.
  /// </summary>
  public override int LinearIndex() => this.wrapped.CurrentRow() * this.indices.Length + this.currentIndex;

  public override int Columns() => this.indices.Length;

  public override int Count() => this.indices.Length * this.wrapped.Rows();

  public override bool IsScalar() => this.indices.Length == 1 && this.wrapped.IsColumnVector();

  public override bool IsRowVector() => this.indices.Length == 1;

  public override FormulaValue2 GetElement(int row, int column) => this.wrapped.GetElement(row, this.indices[column]);

  public override void Reset() => this.currentIndex = -1;

  protected void LoadRange()
  {
    if (this.wrapped.HasCurrent())
    {
      this.rangeMin = this.wrapped.FirstColumn();
      this.rangeMax = this.wrapped.LastColumn();
    }
    else
    {
      this.rangeMin = 0;
      this.rangeMax = this.wrapped.Columns() - 1;
    }
  }

  public override bool HasIndex(int index) => this.HasElement(index / this.indices.Length, index % this.indices.Length);

  public override FormulaValue2 CurrentElement() => this.wrapped.CurrentElement();

  public override Cursor2 ColumnRangeWith(int column, int first, int last, ValueKind6 kind, ValueKind4 valueKind)
  {
    return this.wrapped.ColumnRangeWith(this.indices[column], first, last, kind, valueKind);
  }

  public override Cursor2 Column(int column) => this.wrapped.Column(this.indices[column]);

  public override int LastRow()
  {
    // Each bounds getter computes the bounds on first use and afterwards returns the cached values
    // until the 0x80 bit is cleared.
    if ((this.layoutFlags & 128 /*0x80*/) == 0)
      this.ComputeBounds();
    return this.lastPosition;
  }

  public override int LastColumn()
  {
    if ((this.layoutFlags & 128 /*0x80*/) == 0)
      this.ComputeBounds();
    return this.highestIndex;
  }

  public override int FirstRow()
  {
    if ((this.layoutFlags & 128 /*0x80*/) == 0)
      this.ComputeBounds();
    return this.firstPosition;
  }

  public override int FirstColumn()
  {
    if ((this.layoutFlags & 128 /*0x80*/) == 0)
      this.ComputeBounds();
    return this.lowestIndex;
  }

  protected void ResetRange()
  {
    this.layoutFlags |= 128 /*0x80*/;
    this.firstPosition = -1;
    this.lastPosition = -1;
    this.lowestIndex = -1;
    this.highestIndex = -1;
  }

  protected void ComputeBounds()
  {
    Cursor2 cursor;
    int savedRow;
    int savedColumn;
    // The wrapped cursor is scanned directly when iteration has not started or the cursor is
    // reversed. Otherwise a transposed copy is scanned so the live position is kept; if no copy is
    // available, the wrapped cursor is scanned and its in-range position is saved for restoring
    // afterward.
    if (this.currentIndex < 0 || ((ArgumentBase) this.wrapped).IsReversed())
    {
      cursor = this.wrapped;
      savedRow = -1;
      savedColumn = -1;
    }
    else
    {
      cursor = this.wrapped.Transpose();
      if (cursor == null)
      {
        cursor = this.wrapped;
        savedRow = cursor.CurrentRow();
        savedColumn = cursor.CurrentColumn();
        if (savedRow < 0 || savedColumn < 0 || savedRow >= cursor.Rows() || savedColumn >= cursor.Columns())
        {
          savedRow = -1;
          savedColumn = -1;
        }
      }
      else
      {
        savedRow = -1;
        savedColumn = -1;
      }
    }
    // positions maps each wrapped column to its place in indices, with -1 for unselected columns;
    // if an index appears twice, its later position wins.
    int[] positions = new int[this.wrapped.Columns()];
    int lowest = -1;
    int highest = -1;
    this.firstPosition = -1;
    cursor.Reset();
    if (positions.Length > this.indices.Length)
      ArrayUtil.FillInts(positions, 0, positions.Length, -1);
    for (int index = 0; index < this.indices.Length; ++index)
      positions[this.indices[index]] = index;
    // Each hit updates lastPosition to its row, the first hit sets firstPosition, and lowest and
    // highest track the smallest and largest selected positions seen.
    while (cursor.MoveNext())
    {
      int column = cursor.CurrentColumn();
      int position = positions[column];
      if (position >= 0)
      {
        this.lastPosition = cursor.CurrentRow();
        if (lowest < 0)
        {
          this.firstPosition = cursor.CurrentRow();
          lowest = position;
          highest = position;
        }
        else if (position < lowest)
          lowest = position;
        else if (position > highest)
          highest = position;
      }
    }
    // With no hit the view becomes empty; otherwise the bounds are cached by setting bit 0x80.
    if (lowest < 0)
    {
      this.ResetRange();
    }
    else
    {
      this.layoutFlags |= 128 /*0x80*/;
      this.lowestIndex = lowest;
      this.highestIndex = highest;
    }
    // A saved position is restored through HasElement; when a separate copy was scanned,
    // IsReversed(true) is called on that copy instead.
    if (savedRow > -1)
      cursor.HasElement(savedRow, savedColumn);
    else if (!object.ReferenceEquals((object) cursor, (object) this.wrapped))
      ((ArgumentBase) cursor).IsReversed(true);
  }
}
