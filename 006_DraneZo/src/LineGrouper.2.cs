/*
 * Groups layout items into rows by vertical position and keeps each row ordered left to right, so
 * pieces of text on one line end up together. Insert saves the cursor and rescans the rows from
 * the top with AdvanceLine and AdvanceItem. It then aligns the item into a matching row through
 * Align and PlaceFollowing, opens a new row before the first row lying lower, or appends a row at
 * the end, and finally widens the cached bounds and restores the cursor. The row/cell cursor is
 * shared state that AdvanceItem, Align, AppendToSingleLine and PlaceFollowing all read and move,
 * so PushCursor and PopCursor calls must stay balanced. The cleanup methods scan backwards and
 * drop rows they leave empty.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// cписок сгруппированных слов (выровненных по низу)
/// </summary>
internal sealed class LineGrouper
{
    /// <summary>
    /// Row index of the cursor; -1 means before the first row, which is how ResetCursor leaves it
    /// so the next AdvanceLine lands on row 0.
    /// </summary>
    private int _rowIterator;
    /// <summary>
    /// Cell index within the current row; -1 means before the first cell. After AdvanceItem returns
    /// false it equals the row's count, which List.Insert accepts as an append position.
    /// </summary>
    private int _cellIterator;
    /// <summary>
    /// Cached union of item bounds. RectangleF.IsEmpty (zero or negative width or height) marks it
    /// stale: GetBounds then recomputes it, and ExpandBounds replaces it outright.
    /// </summary>
    RectangleF _alignBound;
    /// <summary>
    /// Rows of items. Through Insert, rows stay ordered top to bottom by their first visible item
    /// and each row left to right; AddLine and the indexer setter bypass those checks.
    /// </summary>
    private readonly List<List<ILayoutItem>> wordsInRows = new List<List<ILayoutItem>>();
    /// <summary>
    /// Saved cursors, two entries per push: row first, then cell, so PopCursor reads them back in
    /// reverse order.
    /// </summary>
    private readonly Stack<int> _iteratorStack = new Stack<int>();

    internal LineGrouper()
    {
        // Int fields default to 0, which would make the first AdvanceLine skip row 0; resetting to
        // -1 avoids that.
        ResetCursor();
    }

    /// <summary>
    /// Удаляет пустые выравниваемые объекты
    /// </summary>
    /// <returns></returns>
    internal bool RemoveFinished()
    {
        bool res = false;

        // Walks rows and cells from the end so RemoveAt never shifts an index still to be visited.
        // Null entries are kept and only items reporting IsEmpty go. The result is true only when
        // a whole row was dropped, not when items alone were removed.
        for (int i = LineCount() - 1; i >= 0; i--)
        {
            var currentLevel = this.wordsInRows[i];

            for (int d = currentLevel.Count - 1; d >= 0; d--)
            {
                ILayoutItem current = currentLevel[d];
                if (current != null && current.IsEmpty())
                {
                    currentLevel.RemoveAt(d);
                }
            }

            if (currentLevel.Count == 0)
            {
                this.wordsInRows.RemoveAt(i);
                res = true;
            }
        }

        return res;
    }

    internal void PushCursor()
    {
        _iteratorStack.Push(this._rowIterator);
        _iteratorStack.Push(this._cellIterator);
    }

    internal void PopCursor()
    {
        _cellIterator = _iteratorStack.Pop();
        _rowIterator = _iteratorStack.Pop();
    }

    internal void AddLine(List<ILayoutItem> stringWords)
    {
        this.wordsInRows.Add(stringWords);
    }

    internal void Insert(ILayoutItem alignObj)
    {
        Insert(alignObj, false);
    }

    internal void Insert(ILayoutItem alignObj, bool change)
    {
        bool imageRenderingMode = AppContext.GetCurrent().GetLayoutOptions().IsImageRenderingMode();
        // Insert rescans from the top, so the caller's cursor is saved here and restored by
        // PopCursor at the end.
        PushCursor();

        bool pos_ready = false;
        ResetCursor();
        while (AdvanceLine())
        {
            // The row has no visible item. AppendToSingleLine either puts the item into it when it
            // is the only row, or removes it and steps the cursor back so the next AdvanceLine
            // revisits the same index.
            if (!AdvanceItem())
            {
                pos_ready = AppendToSingleLine(alignObj);
                if (pos_ready)
                    break;
                continue;
            }

            ILayoutItem current = this.wordsInRows[this._rowIterator][this._cellIterator];
            // Vertical tolerance for the bounds test is 1.5 units by default, or a third of the
            // font size for a single narrow character; for example, font size 12 gives 3.96.
            float tolerance = 1.5f;
            if (alignObj.GetText().Length == 1)
            {
                char ch = alignObj.GetText()[0];
                if (CharClassifier.IsNarrow(ch))
                    tolerance = alignObj.GetFontSize() * 0.33f;
            }
            // Same row if the baselines (Position.Y) lie within 0.15, or, outside image rendering
            // mode, the tops of the bounds lie within the tolerance. Because && binds tighter than
            // ||, the mode check applies only to the second test.
            if (GeometryUtil.AreClose(alignObj.GetPosition().Y, current.GetPosition().Y, 0.15f)
                || !imageRenderingMode && GeometryUtil.AreClose(alignObj.GetBounds().Y, current.GetBounds().Y, tolerance)
                )
            {
                // A header item on either side makes Align nudge a coincident X instead of placing
                // the item there.
                bool specialcase = alignObj is HeaderItem || current is HeaderItem;
                Align(alignObj, change, specialcase);
                pos_ready = true;
                break;
            }
            else if (alignObj.GetBounds().Y < current.GetBounds().Y)
            {
                // The item sits higher than this row's first visible item and matched no earlier
                // row, so it gets its own row at the cursor index, which keeps the rows sorted by
                // Y.
                List<ILayoutItem> allEqualObj1 = new List<ILayoutItem>();
                allEqualObj1.Add(alignObj);
                this.wordsInRows.Insert(this._rowIterator, allEqualObj1);
                pos_ready = true;
                break;
            }
        }

        // No row matched and none lies lower, so the item starts a new row at the end.
        if (!pos_ready)
        {
            StartLine(alignObj);
        }

        // Keeps the cached bounds current without a full RecalculateBounds.
        ExpandBounds(alignObj);

        PopCursor();
    }

    internal void InsertAll(List<ILayoutItem> qpt)
    {
        foreach (ILayoutItem obj in qpt)
        {
            Insert(obj);
        }
    }

    /// <summary>
    /// Ходит по строчкам
    /// </summary>
    /// <returns></returns>
    internal bool AdvanceLine()
    {
        bool flag;
        // Moves only while a next row exists, resetting the cell cursor to -1 so AdvanceItem
        // starts at the row's first cell. On the last row the cursor stays put and the result is
        // false.
        if (this._rowIterator < this.wordsInRows.Count - 1)
        {
            flag = true;
            this._rowIterator++; this._cellIterator = -1;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    internal bool AdvanceItem()
    {
        // With no current row (-1) there is nothing to scan.
        if (this._rowIterator != -1)
        {
            var current_row = this.wordsInRows[this._rowIterator];
            this._cellIterator++;
            var current_row_cnt = current_row.Count;
            while (this._cellIterator < current_row_cnt)
            {
                var obj = current_row[this._cellIterator];

                var current = obj.GetMarker();
                // An item whose marker reports state 0 is replaced in the row by a placeholder
                // marked empty, so later scans and RemoveFinished treat it as gone. Empty items
                // are skipped, and the first non-empty one stops the scan with the cursor resting
                // on it.
                if (current != null && current.GetState() == 0)
                {
                    obj = new PlaceholderItem();
                    current_row[this._cellIterator] = obj;
                    obj.MarkEmpty();
                }
                else if (!obj.IsEmpty())
                {
                    return true;
                }
                this._cellIterator++;
            }
        }
        return false;
    }

    internal void RemoveItem(ILayoutItem a)
    {
        List<ILayoutItem> KList = null;
        // Looks for the first row whose first item has exactly the same Y as the item, then
        // removes the item from that row by list equality.
        for (int i = 0; i < this.wordsInRows.Count; i++)
        {
            KList = this.wordsInRows[i];
            if (KList.Count > 0)
            {
                var obj = a.GetPosition().Y;
                if (obj.Equals(KList[0].GetPosition().Y))
                    break;
            }
        }

        if (KList != null)
        {
            KList.Remove(a);
        }
    }

    /// <summary>
    /// Размещает итератор на начальное значение.
    /// </summary>
    internal void ResetCursor()
    {
        this._rowIterator = -1;
        this._cellIterator = -1;
    }

    internal void ClearLines()
    {
        this.wordsInRows.Clear();
    }

    internal void ExpandBounds(ILayoutItem alignObj)
    {
        // An empty cache adopts the item's bounds. Otherwise each edge only grows outward. For
        // example, cache (0,0,10,10) and an item at X -5 with width 3 give width 15 and X -5,
        // while its right edge at -2 changes nothing.
        if (this._alignBound.IsEmpty)
        {
            this._alignBound = alignObj.GetBounds();
            return;
        }

        if (alignObj.GetBounds().Left < _alignBound.Left)
        {
            _alignBound.Width += _alignBound.Left - alignObj.GetBounds().Left;
            _alignBound.X = alignObj.GetBounds().X;
        }
        if (alignObj.GetBounds().Right > _alignBound.Right)
            _alignBound.Width += alignObj.GetBounds().Right - _alignBound.Right;
        if (alignObj.GetBounds().Top < _alignBound.Top)
        {
            _alignBound.Height += _alignBound.Top - alignObj.GetBounds().Top;
            _alignBound.Y = alignObj.GetBounds().Y;
        }
        if (alignObj.GetBounds().Bottom > _alignBound.Bottom)
            _alignBound.Height += alignObj.GetBounds().Bottom - _alignBound.Bottom;

    }

    /// <summary>
    /// Вычисление границ выравничания
    /// </summary>
    internal void RecalculateBounds()
    {
        int i, d;
        RectangleF _alignRect = new RectangleF();

        int startRight = -1;
        int startLeft = -1;

        List<List<ILayoutItem>> alignArray = this.wordsInRows;

        // Seeds the rectangle with the first visible item that has non-empty bounds. If no such
        // item exists, the cache becomes an empty rectangle and the next GetBounds tries again.
        if (!OneValidAlign(alignArray, out startRight, out startLeft, out _alignRect))
        {
            _alignBound = _alignRect;
            return;
        }


        // Only the first processed row starts after the seed cell; later rows start at 0. Rows are
        // taken in pairs from both ends toward the middle, which changes only the visiting order,
        // not the resulting union.
        int startRightLeft = startLeft;
        i = startRight;
        d = alignArray.Count - 1;
        while (i < d)
        {
            var KList = alignArray[i];
            BoundsCalcRow(KList, startRightLeft, ref _alignRect);

            i++;
            startRightLeft = 0;

            KList = alignArray[d];
            BoundsCalcRow(KList, startRightLeft, ref _alignRect);

            startRightLeft = 0;
            d--;
        }

        // With an odd number of rows left, the middle row remains. It uses startLeft when the loop
        // never ran, since it is then the seed row itself.
        if (i == d)
        {
            var KList = alignArray[i];
            BoundsCalcRow(KList, startRightLeft, ref _alignRect);
        }

        _alignBound = _alignRect;
    }

    private bool OneValidAlign(List<List<ILayoutItem>> alignArray, out int startRight, out int startLeft, out RectangleF _alignRect)
    {
        _alignRect = new RectangleF();
        startRight = -1;
        startLeft = -1;

        for (int i = 0; i < alignArray.Count; i++)
        {
            var KList = alignArray[i];
            for (int k = 0; k < KList.Count; k++)
            {
                var current = KList[k];
                if (!current.IsEmpty())
                {
                    if (!current.GetBounds().IsEmpty)
                    {
                        _alignRect = current.GetBounds();

                        // If the seed is a row's last item, scanning resumes at cell 0 of the next
                        // row; otherwise it resumes at the following cell of the same row.
                        if (k == KList.Count - 1)
                        {
                            startRight = i + 1;
                            startLeft = 0;
                        }
                        else
                        {
                            startRight = i;
                            startLeft = k + 1;
                        }
                        return true;
                    }
                }
            }
        }

        // Reached when no item qualified, so startRight is still -1 here.
        if (startRight == -1)
            return false;

        return true;
    }

    private void BoundsCalcRow(List<ILayoutItem> alignRow, int startLeft, ref RectangleF _alignRect)
    {
        // Two indices close in from both ends; for example, five cells starting at 0 are visited
        // as 0, 4, 1, 3, then the middle 2.
        var finish = alignRow.Count - 1;
        while (startLeft < finish)
        {
            RectCash(ref _alignRect, alignRow[startLeft]);
            startLeft++;
            RectCash(ref _alignRect, alignRow[finish]);
            finish--;
        }

        if (startLeft == finish)
        {
            RectCash(ref _alignRect, alignRow[finish]);
        }
    }

    private void RectCash(ref RectangleF rectAll, ILayoutItem current)
    {
        // Empty items and empty rectangles never widen the union.
        if (current.IsEmpty())
            return;

        var cur_rect = current.GetBounds();
        if (cur_rect.IsEmpty)
            return;

        // rectAll is rebuilt only when some edge moved outward.
        bool rectEqual = true;

        float leftAll = rectAll.X;
        float rightAll = rectAll.X + rectAll.Width;
        float topAll = rectAll.Y;
        float bottomAll = rectAll.Y + rectAll.Height;

        float leftcur = cur_rect.X;
        float rightCur = cur_rect.X + cur_rect.Width;
        float topCur = cur_rect.Y;
        float bottomCur = cur_rect.Y + cur_rect.Height;

        if (leftAll > leftcur)
        {
            leftAll = leftcur;
            rectEqual = false;
        }
        if (rightAll < rightCur)
        {
            rightAll = rightCur;
            rectEqual = false;
        }

        if (topAll > topCur)
        {
            topAll = topCur;
            rectEqual = false;
        }
        if (bottomAll < bottomCur)
        {
            bottomAll = bottomCur;
            rectEqual = false;
        }

        if (!rectEqual)
        {
            rectAll = new RectangleF(leftAll, topAll, rightAll - leftAll, bottomAll - topAll);
        }
    }

    internal bool RemoveHidden()
    {
        // When the layout options keep whitespace, nothing is removed.
        if (AppContext.GetCurrent().GetLayoutOptions().KeepsWhitespace())
            return false;

        var res = false;
        // Backward scan so removals don't shift unvisited indices; rows left empty are dropped.
        // Returns true when any item was removed.
        for (int i = LineCount() - 1; i >= 0; i--)
        {
            var allEqualObj = this[i];
            for (int d = allEqualObj.Count - 1; d >= 0; d--)
            {
                // An item goes if its text matches one string-table entry and it is a run whose
                // character code GeometryUtil counts as a space, or if its text matches a second
                // string-table entry.
                if (
                (allEqualObj[d].GetText() == StringTable2.GetString2(2122307402) && allEqualObj[d] is IRunItem && GeometryUtil.IsSpaceCode(((IRunItem)allEqualObj[d]).GetCharCode()))
                || allEqualObj[d].GetText() == StringTable2.GetString2(2122307293)
                )
                {
                    allEqualObj.RemoveAt(d);
                    res = true;
                }
            }
            if (allEqualObj.Count == 0)
            {
                this.wordsInRows.RemoveAt(i);
            }
            else
                this[i] = allEqualObj;
        }
        return res;
    }

    /// <summary>
    /// Создаёт новый слой
    /// </summary>
    internal void StartLine(ILayoutItem alignObj)
    {
        // Appends a one-item row at the end; no ordering check is made here.
        List<ILayoutItem> allEqualObj = new List<ILayoutItem>(1);
        allEqualObj.Add(alignObj);
        List<ILayoutItem> allEqualObj1 = allEqualObj;
        this.wordsInRows.Add(allEqualObj1);
    }

    internal bool AppendToSingleLine(ILayoutItem alignObj)
    {
        // Called by Insert for a row with no visible item. With a single row the item joins it.
        // Otherwise the row is removed and the cursor moves back one, so AdvanceLine returns to
        // the same index, which now holds the next row. Returns whether the item was placed.
        var res = this.wordsInRows.Count == 1;
        if (res)
        {
            var allEqualObj = this.wordsInRows[this._rowIterator];
            allEqualObj.Add(alignObj);
        }
        else
        {
            this.wordsInRows.RemoveAt(this._rowIterator);
            this._rowIterator--;
        }
        return res;
    }

    /// <summary>
    /// Выравнивает слова слева на право
    /// </summary>
    private void Align(ILayoutItem alignObj, bool change, bool specialcase)
    {
        // Starts at the cursor cell, which is the row's first visible item, and steps with
        // AdvanceItem, so empty cells are skipped.
        List<ILayoutItem> allEqualObj = this.wordsInRows[this._rowIterator];
        ILayoutItem curLine;
        bool inserted = false;
        do
        {
            curLine = allEqualObj[this._cellIterator];

            ItemSequence pos = curLine.GetSequence();
            // An item carrying a sequence is passed unless the new item lies left of one of its
            // elements. In that case the new item is inserted before it and the method returns at
            // once, skipping the append or merge step.
            if (pos != null)
            {
                foreach (Item3 p in pos)
                {
                    if (alignObj.GetPosition().X < p.GetItem().GetPosition().X)
                    {
                        allEqualObj.Insert(this._cellIterator, alignObj);
                        return;
                    }
                }
            }
            else
            {
                if (alignObj.GetPosition().X < curLine.GetPosition().X)
                {
                    allEqualObj.Insert(this._cellIterator, alignObj);
                    inserted = true;
                    break;
                }
                else if (GeometryUtil.AreClose(alignObj.GetPosition().X, curLine.GetPosition().X))
                {
                    var curLineStr = curLine.GetText().TrimEnd();
                    var alignObjStr = alignObj.GetText().TrimEnd();
                    // At the same X, a single-space item on either side lets the new item go
                    // before the current one.
                    if (curLineStr.Length == 1
                        && PunctuationRules.IsSpace(curLine.GetText()[0]))
                    {
                        allEqualObj.Insert(this._cellIterator, alignObj);
                        inserted = true;
                        break;
                    }
                    else if (alignObjStr.Length == 1
                        && PunctuationRules.IsSpace(alignObj.GetText()[0]))
                    {
                        allEqualObj.Insert(this._cellIterator, alignObj);
                        inserted = true;
                        break;
                    }
                    else if (specialcase)
                    {
                        // In the header case, X is shifted right by 0.075 and the loop is left
                        // with inserted still false, so the item is appended or merged at the end
                        // of the row.
                        var p = alignObj.GetPosition();
                        p.X += 0.075f;
                        alignObj.SetPosition(p);
                        break;
                    }

                    // The current item is very flat. If the new item is over ten times taller it
                    // goes to the end of the row instead of being placed here; for example,
                    // heights 0.5 and 8 give a ratio of 16. A zero current height gives an
                    // infinite ratio for any positive new height.
                    var hCurLine = curLine.GetBounds().Height;
                    if (hCurLine < 1)
                    {
                        var hAlign = alignObj.GetBounds().Height;
                        var h = hAlign / curLine.GetBounds().Height;
                        if (h > 10)
                            break;
                    }

                    // PlaceFollowing may insert nothing; inserted is still set, so in that case
                    // the item ends up in no row.
                    PlaceItem(alignObj);
                    inserted = true;
                    break;
                }
            }
        } while (AdvanceItem());

        // Nothing to the right of the item was found, so it belongs at the end of the row. With
        // change set, two run items may instead be merged into the row's last item, which then
        // replaces adding it.
        if (!inserted)
        {
            var result = false;
            if (change)
            {
                var prevItem = allEqualObj[allEqualObj.Count - 1] as IRunItem;
                var newItem = alignObj as IRunItem;
                if (prevItem != null && newItem != null)
                {
                    result = TryMerge(prevItem, newItem);
                }
                if (result)
                {
                    newItem.MarkMerged();
                }
            }

            if (!result)
                allEqualObj.Add(alignObj);
        }

    }

    internal static bool SameStyle(FontMeasurer style, FontMeasurer style2)
    {
        if (style == null || style2 == null)
        {
            // Two nulls count as the same style; a single null counts as different.
            return style == style2;
        }

        return
        style.GetFont().GetName() == style2.GetFont().GetName() &&
        style.GetStyle() == style2.GetStyle() &&
        style.GetSize().Equals(style2.GetSize()) &&
        style.GetHorizontalScaling() == style2.GetHorizontalScaling();
    }

    internal static bool NearlyContains(RectangleF a, RectangleF b, FontMeasurer style)
    {
        RectangleF rect = a;

        // Inflation is 0.5 without a style, otherwise the smaller of 10% of the font size and 40%
        // of a's width; for example, size 12 with width 20 gives 1.2, and with width 2 gives 0.8.
        var inflate = 0.5f;

        if (style != null)
        {

            var defInflate = style.GetSize() * 0.1f;

            if (defInflate < a.Width * 0.4f)
            {
                inflate = defInflate;
            }
            else
            {
                inflate = a.Width * 0.4f;
            }
        }
        rect.Inflate(inflate, inflate);

        return rect.Contains(b);
    }

    internal bool TryMerge(IRunItem prevItem, IRunItem newItem)
    {
        LayoutOptions2 ctx = AppContext.GetCurrent().GetLayoutOptions();
        // Merging is refused at once in Precise layout or with whitespace kept when the display is
        // Normal, and in Standard layout with Grouped display.
        if ((ctx.GetLayoutMode() == LayoutMode2.Precise || ctx.KeepsWhitespace()) && ctx.GetDisplayMode() == DisplayMode.Normal
            || ctx.GetLayoutMode() == LayoutMode2.Standard && ctx.GetDisplayMode() == DisplayMode.Grouped)
            return false;

        bool result = false;
        if (SameStyle(prevItem.GetFontInfo(), newItem.GetFontInfo()))
        {
            if (prevItem.IsVertical() == newItem.IsVertical())
            {
                var alignrect = newItem.GetBounds();
                // The horizontal gap must be under one space width of the earlier item's font;
                // overlapping items give a negative gap and pass.
                if (alignrect.Left - prevItem.GetBounds().Right < GeometryUtil.GetSpaceWidth(prevItem.GetFontInfo()))
                {
                    // Declines when the new item sits nearly inside the earlier one, unless the
                    // earlier one is also nearly inside the new one.
                    if (!NearlyContains(prevItem.GetBounds(), newItem.GetBounds(), prevItem.GetFontInfo())
                        || NearlyContains(newItem.GetBounds(), prevItem.GetBounds(), prevItem.GetFontInfo())
                        )
                    {
                        var topAligned = newItem.GetTop();
                        // The tops must match exactly.
                        if (topAligned.Equals(prevItem.GetTop()))
                        {
                            if (ctx.GetLayoutMode() == LayoutMode2.Precise && ctx.GetDisplayMode() == DisplayMode.Normal)
                            {
                                if (!Bounds.ArraysEqual(
                                    prevItem.GetColor().GetComponents()
                                    , newItem.GetColor().GetComponents()
                                    ) || !prevItem.GetRenderMode().Equals(newItem.GetRenderMode()))
                                    return false;
                            }

                            // Standard layout with Normal display declines here, after the
                            // geometric checks.
                            if (ctx.GetLayoutMode() == LayoutMode2.Standard && ctx.GetDisplayMode() == DisplayMode.Normal)
                                return false;

                            prevItem.Merge(newItem);
                            result = true;
                        }
                    }
                }
            }
        }
        return result;
    }

    internal void PlaceItem(ILayoutItem alignObj)
    {
        PlaceFollowing(alignObj);
    }

    internal void PlaceFollowing(ILayoutItem alignObj)
    {
        if (NeedsNewLine(alignObj))
        {
            // While the new item shares X with the current one, it is nudged right by 0.025 and
            // the cursor advances. When the row runs out, the cell index equals the row count, so
            // the Insert below appends.
            while (GeometryUtil.AreClose(alignObj.GetPosition().X, CurrentItem().GetPosition().X))
            {
                alignObj.SetPosition(new PointF(alignObj.GetPosition().X + 0.025f, alignObj.GetPosition().Y));
                if (!AdvanceItem())
                    break;
            }

            List<ILayoutItem> allEqualObj = this.wordsInRows[this._rowIterator];
            allEqualObj.Insert(this._cellIterator, alignObj);
        }
    }

    internal bool NeedsNewLine(ILayoutItem alignObj)
    {
        // Marker items always answer false. Other items answer true when the current item is a
        // vertical run or its text differs, so PlaceFollowing inserts only in those cases.
        if (!(alignObj is MarkerItem) && !(alignObj is IEmptyMarker))
        {
            IRunItem current = CurrentItem() as IRunItem;
            bool vertical = false;
            if (current != null)
                vertical = current.IsVertical();
            if (vertical || CurrentItem().GetText() != alignObj.GetText())
                return true;
        }
        return false;
    }

    internal List<ILayoutItem> this[int i]
    {
        get
        {
            return this.wordsInRows[i];
        }
        set
        {
            this.wordsInRows[i] = value;
        }
    }

    /// <summary>
    /// Позиция в структуре
    /// </summary>
    /// <returns></returns>
    internal Item3 GetCursor()
    {
        // Snapshot of the cursor together with this grouper.
        return new Item3(this._rowIterator, this._cellIterator, this);
    }

    /// <summary>
    /// Текущий блок
    /// </summary>
    /// <returns></returns>
    internal ILayoutItem CurrentItem()
    {
        // Valid only while the cursor rests on a cell; at -1 or past the end of the row the list
        // indexer throws.
        return this.wordsInRows[this._rowIterator][this._cellIterator];
    }

    /// <summary>
    /// Возвращает число уровней
    /// </summary>
    /// <returns></returns>
    internal int LineCount()
    {
        return this.wordsInRows.Count;
    }

    internal RectangleF GetBounds()
    {
        // Recomputes lazily when the cache is empty; ResetBounds clears the cache so the next call
        // recomputes.
        if (_alignBound.IsEmpty)
        {
            RecalculateBounds();
        }
        return _alignBound;
    }

    internal void ResetBounds()
    {
        _alignBound = RectangleF.Empty;
    }

    internal double AverageSpacing()
    {
        List<double> gaps = new List<double>();
        for (int i = 0; i < LineCount(); i++)
        {
            List<ILayoutItem> row = this.wordsInRows[i];
            if (row.Count > 1)
            {
                for (int d = 1; d < row.Count; d++)
                {
                    double gap = GeometryUtil.GetGap(row[d - 1], row[d]);
                    // Only gaps under 1 between neighbouring items enter the statistics.
                    if (gap < 1d)
                        gaps.Add(gap);
                }
            }
        }

        double deviation = 0d;
        double mean = 0d;
        if (gaps.Count != 0)
        {
            Statistics.GetMeanAndDeviation(gaps, out mean, out deviation);
        }
        // Returns the mean plus 1.8 deviations; for example, mean 0.3 and deviation 0.1 give 0.48.
        // With no gaps both values stay 0 and the result is 0.
        return mean + 1.8f * deviation;
    }
}
