/*
 * Lays out CategoryGroup nodes as treemap rectangles. BuildTree makes a flat list ordered by
 * descending aacw(), and AssignLevels groups items by their label ancestor chains and stores the
 * deepest chain in levelCount. Allocate scales weights to the width × height area and fills it row
 * by row, closing a row when one more item worsens the ratio returned by LayoutRow.
 * AllocateChildren then repeats this inside each group that has children. Width and height must be
 * set before allocating; the remaining-size and offset fields are working state shared with
 * LayoutRow.
 */
using System;
using System.Collections;

internal sealed class LayoutCalculator
{
    private int width;
    private int height;
    /// <summary>
    /// Starts at 1 and is set by AssignLevels; AllocateChildren lays out children only when it is 2
    /// or more.
    /// </summary>
    internal int levelCount;
    private double remainingWidth;
    private double remainingHeight;
    /// <summary>
    /// Origin of the next row. Allocate does not reset these, so only a fresh instance starts at
    /// zero.
    /// </summary>
    private double offsetX;
    private double offsetY;
    private ArrayList nodes;

    public LayoutCalculator()
    {
        levelCount = 1;
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int v)
    {
        width = v;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int v)
    {
        height = v;
    }

    internal ArrayList GetNodes()
    {
        return nodes;
    }

    /// <summary>
    /// Ties go after existing equal values. Example: inputs 5, 8, 3 give [5], then [8, 5], then [8,
    /// 5, 3].
    /// </summary>
    public ArrayList BuildTree(ItemCollectionBase dlu)
    {
        nodes = new ArrayList();

        for (int i = 0; i < dlu.Count; i++)
        {
            CategoryGroup node = new CategoryGroup();
            DrawingObject dlc = dlu[i];
            node.aacu(i);
            node.aacu(dlc.GetMargin().ToString());
            node.aacu(dlc.GetMargin());
            if (nodes.Count == 0)
            {
                nodes.Add(node);
            }
            else
            {
                // Scans back for the last node whose aacw() is at least the new one's; if none is
                // found, the node goes first.
                for (int num = nodes.Count - 1; num >= 0; num--)
                {
                    CategoryGroup wrapper = (CategoryGroup) nodes[num];

                    if (node.aacw() <= wrapper.aacw())
                    {
                        if (num == nodes.Count - 1)
                        {
                            nodes.Add(node);
                            break;
                        }

                        nodes.Insert(num + 1, node);
                        break;
                    }

                    if (num == 0)
                    {
                        nodes.Insert(0, node);
                    }
                }
            }
        }

        return nodes;
    }

    public ArrayList AssignLevels(ArrayList arrayList, ItemCollectionBase dlu)
    {
        CategoryGroup node;
        int maxLevel = 1;

        nodes = new ArrayList();
        CategoryGroup wrapper3 = null;
        // Stops at the shorter of dlu and arrayList.
        for (int i = 0; i < dlu.Count; i++)
        {
            if (i >= arrayList.Count)
            {
                break;
            }

            DrawingObject arg2 = dlu[i];
            CategoryLabel header = (CategoryLabel) arrayList[i];
            CategoryLabel greatAncestor = header.abdu();
            if (greatAncestor != null)
            {
                // Popping yields the outermost ancestor first; level is the chain length, 2 for a
                // label with one ancestor.
                Stack stack = new Stack();
                stack.Push(header);
                stack.Push(greatAncestor);
                int level = 2;

                while (greatAncestor.abdu() != null)
                {
                    greatAncestor = greatAncestor.abdu();
                    stack.Push(greatAncestor);
                    level++;
                }

                // maxLevel only grows, so items read before a deeper chain are judged against a
                // smaller maximum.
                if (level > maxLevel)
                {
                    maxLevel = level;
                }

                ArrayList arrayList2 = nodes;

                while (stack.Count > 0)
                {
                    CategoryLabel headerAncestor = (CategoryLabel) stack.Pop();

                    // Ancestors between the outermost one and the label get no node. For a chain
                    // shorter than maxLevel the outermost is skipped too, and the leaf joins the
                    // list currently targeted.
                    if (level < maxLevel && level > 1)
                    {
                        level--;
                        continue;
                    }

                    node = null;
                    // An outermost ancestor with the same text as the last top-level group reuses
                    // that group, so consecutive items under it share one parent.
                    if (level == maxLevel && wrapper3 != null &&
                        wrapper3.aacv() == headerAncestor.abdv().ToString())
                    {
                        node = wrapper3;
                    }

                    if (node == null || headerAncestor == header)
                    {
                        node = new CategoryGroup();
                        node.aacr = headerAncestor;
                        node.aacu(headerAncestor.abdv().ToString());
                        node.aact = level;
                        if (level < maxLevel)
                        {
                            node.aacq = wrapper3;
                        }

                        // A leaf takes the item index and margin; an ancestor group takes its
                        // position in the list it joins.
                        if (header == headerAncestor)
                        {
                            node.aacu(i);
                            node.aacu(arg2.GetMargin());
                        }
                        else
                        {
                            node.aacu(arrayList2.Count);
                        }

                        arrayList2.Add(node);
                        if (level == maxLevel)
                        {
                            wrapper3 = node;
                        }
                    }

                    if (node.aacs == null)
                    {
                        node.aacs = new ArrayList();
                    }

                    arrayList2 = node.aacs;

                    level--;
                }

                continue;
            }

            // An item with no ancestors gets a level-1 node unless its text equals the last
            // top-level group's, in which case it gets none; wrapper3 is left unchanged.
            node = null;
            if (wrapper3 == null || wrapper3.aacv() != header.abdv().ToString())
            {
                node = new CategoryGroup();
                node.aacu(i);
                node.aacr = header;
                node.aacu(header.abdv().ToString());
                node.aacu(arg2.GetMargin());
                node.aact = 1;
                nodes.Add(node);
            }
        }

        levelCount = maxLevel;
        return nodes;
    }

    public ArrayList Allocate(ArrayList arrayList)
    {
        remainingWidth = width;
        remainingHeight = height;
        // Sorts the caller's list in place and returns it; items with non-positive aacw() are
        // scaled but never positioned.
        arrayList.Sort(new WeightComparer());

        double num = 0.0;
        for (int i = 0; i < arrayList.Count; i++)
        {
            CategoryGroup wrapper = (CategoryGroup) arrayList[i];
            if (wrapper.aacw() > 0.0)
            {
                num += wrapper.aacw();
            }
        }

        // Example: 400 × 300 with a total weight of 60 gives 400·300/60/100 = 20, so a weight of
        // 30 passes 600 to aadb. A total of 0 gives infinity or NaN, because double division does
        // not throw.
        double num2 = width * height / num / 100.0;
        ArrayList arrayList2 = new ArrayList();

        for (int j = 0; j < arrayList.Count; j++)
        {
            CategoryGroup wrapper2 = (CategoryGroup) arrayList[j];
            wrapper2.aadb(num2 * wrapper2.aacw());
            if (wrapper2.aacw() > 0.0)
            {
                arrayList2.Add(wrapper2);
            }
        }

        // num5 is the first item of the open row and num6 is the candidate; items before num5 are
        // already placed.
        int num5 = 0;
        int num6 = 0;
        // 999 acts as the starting worst ratio, and the first item of a row is always accepted.
        double num7 = 999.0;
        bool horizontal = this.IsWider(this.remainingWidth, this.remainingHeight);
        while (num6 != arrayList2.Count)
        {
            double num8 = this.LayoutRow(arrayList2, num5, num6, horizontal);
            bool flag = false;
            // Closes the row when the candidate worsens the ratio, but never when the candidate
            // would be the row's only item.
            flag = (num8 > num7 || num8 < 1.0) && num6 > num5;

            // With two or more items in the row, a ratio less than 33% worse keeps it open: going
            // from 2.0 to 2.5 continues, from 2.0 to 3.0 closes.
            if (num8 > num7 && num8 / num7 < 1.33 && num6 - num5 >= 2)
            {
                flag = false;
            }

            if (flag)
            {
                double num9 = 0.0;
                double num10 = 0.0;
                // Places items num5..num6-1 from the current offset, stacking by aada() when
                // horizontal and by aacz() otherwise; the candidate starts the next row.
                for (int k = num5; k < num6; k++)
                {
                    CategoryGroup wrapper3 = (CategoryGroup) arrayList2[k];
                    wrapper3.aacv(this.offsetX + num9);
                    wrapper3.aacw(this.offsetY + num10);
                    if (horizontal)
                    {
                        num10 += wrapper3.aada();
                    }
                    else
                    {
                        num9 += wrapper3.aacz();
                    }
                }

                // The row's thickness is read from its first item.
                CategoryGroup wrapper4 = (CategoryGroup) arrayList2[num5];
                if (horizontal)
                {
                    this.offsetX += wrapper4.aacz();
                }
                else
                {
                    this.offsetY += wrapper4.aada();
                }

                this.remainingWidth = this.width - this.offsetX;
                this.remainingHeight = this.height - this.offsetY;

                horizontal = this.IsWider(this.remainingWidth, this.remainingHeight);
                num5 = num6;
                num6 = num5;
                num7 = 999.0;

                // If that first item has blank aacv() text and zero aacz() and aada(), the new
                // row's end starts one past its start, so the next LayoutRow call covers two
                // items.
                if (string.IsNullOrEmpty(wrapper4.aacv().Trim()) && wrapper4.aacz() == 0.0 && wrapper4.aada() == 0.0 &&
                    num5 == num6)
                {
                    num6++;
                }
            }
            else
            {
                // Accepting the candidate stores aadb() and aadc() into aacx and aacy for every
                // item in the row, candidate included.
                for (int l = num5; l <= num6; l++)
                {
                    CategoryGroup wrapper5 = (CategoryGroup) arrayList2[l];
                    wrapper5.aacx(wrapper5.aadb());
                    wrapper5.aacy(wrapper5.aadc());
                }

                num7 = num8;
                num6++;
                // When the row holds exactly one item and it is third from last, that item is
                // placed at once; the offset moves, but the remaining size and orientation are not
                // recomputed.
                if (num5 + 1 != num6 || num5 != arrayList2.Count - 3)
                {
                    continue;
                }

                CategoryGroup wrapper6 = (CategoryGroup) arrayList2[num5];
                wrapper6.aacv(this.offsetX);
                wrapper6.aacw(this.offsetY);
                if (horizontal)
                {
                    this.offsetX += wrapper6.aacz();
                }
                else
                {
                    this.offsetY += wrapper6.aada();
                }

                num5++;
            }
        }

        double num11 = 0.0;
        double num12 = 0.0;

        // Places the row that is still open when the loop ends.
        for (int m = num5; m < num6; m++)
        {
            CategoryGroup wrapper7 = (CategoryGroup) arrayList2[m];
            wrapper7.aacv(this.offsetX + num11);
            wrapper7.aacw(this.offsetY + num12);
            if (horizontal)
            {
                num12 += wrapper7.aada();
            }
            else
            {
                num11 += wrapper7.aacz();
            }
        }

        return arrayList;
    }

    /// <summary>
    /// Applies the scale to the group and, recursively, to every group in its aacs lists.
    /// </summary>
    private void ScaleArea(CategoryGroup wrapper, double num)
    {
        wrapper.aadb(num * wrapper.aacw());
        if (wrapper.aacs == null)
        {
            return;
        }

        foreach (CategoryGroup item in wrapper.aacs)
        {
            this.ScaleArea(item, num);
        }
    }

    public ArrayList AllocateChildren(ArrayList arrayList)
    {
        arrayList = this.Allocate(arrayList);
        // With levelCount below 2, only the top-level layout is done.
        if (this.levelCount < 2)
        {
            return arrayList;
        }

        for (int i = 0; i < arrayList.Count; i++)
        {
            CategoryGroup wrapper = (CategoryGroup) arrayList[i];
            if (wrapper.aacs == null || wrapper.aacs.Count == 0)
            {
                continue;
            }

            // Sorting and filtering a copy leaves the group's own aacs order and items untouched.
            ArrayList arrayList2 = new ArrayList(wrapper.aacs);
            arrayList2.Sort(new WeightComparer());
            this.remainingWidth = wrapper.aacz();
            this.remainingHeight = wrapper.aada();

            double num = 0.0;
            double num2 = 0.0;
            this.offsetX = wrapper.aacx();
            this.offsetY = wrapper.aacy();
            // Walking backwards lets RemoveAt drop non-positive weights without skipping the item
            // that shifts down.
            for (int num3 = arrayList2.Count - 1; num3 >= 0; num3--)
            {
                CategoryGroup wrapper2 = (CategoryGroup) arrayList2[num3];
                if (wrapper2.aacw() > 0.0)
                {
                    num2 += wrapper2.aacw();
                }
                else
                {
                    arrayList2.RemoveAt(num3);
                }
            }

            num = this.remainingWidth * this.remainingHeight / num2 / 100.0;

            for (int j = 0; j < arrayList2.Count; j++)
            {
                CategoryGroup wrapper3 = (CategoryGroup) arrayList2[j];
                wrapper3.aadb(num * wrapper3.aacw());
            }

            int num4 = 0;
            int num5 = 0;
            double num6 = 999.0;
            bool horizontal = this.IsWider(this.remainingWidth, this.remainingHeight);
            // Same row loop as Allocate, but without the 1.33 tolerance and without its two
            // special cases.
            while (num5 != arrayList2.Count)
            {
                double num7 = this.LayoutRow(arrayList2, num4, num5, horizontal);
                if ((num7 > num6 || num7 < 1.0) && num5 > num4)
                {
                    double num8 = 0.0;
                    double num9 = 0.0;
                    for (int k = num4; k < num5; k++)
                    {
                        CategoryGroup wrapper4 = (CategoryGroup) arrayList2[k];
                        wrapper4.aacv(this.offsetX + num8);
                        wrapper4.aacw(this.offsetY + num9);
                        if (horizontal)
                        {
                            num9 += wrapper4.aada();
                        }
                        else
                        {
                            num8 += wrapper4.aacz();
                        }
                    }

                    CategoryGroup wrapper5 = (CategoryGroup) arrayList2[num4];
                    if (horizontal)
                    {
                        this.offsetX += wrapper5.aacz();
                    }
                    else
                    {
                        this.offsetY += wrapper5.aada();
                    }

                    // The remaining space is measured against the parent rectangle.
                    this.remainingWidth = wrapper.aacx() + wrapper.aacz() - this.offsetX;
                    this.remainingHeight = wrapper.aacy() + wrapper.aada() - this.offsetY;

                    horizontal = this.IsWider(this.remainingWidth, this.remainingHeight);
                    num4 = num5;
                    num5 = num4;
                    num6 = 999.0;
                }
                else
                {
                    for (int l = num4; l <= num5; l++)
                    {
                        CategoryGroup wrapper6 = (CategoryGroup) arrayList2[l];
                        wrapper6.aacx(wrapper6.aadb());
                        wrapper6.aacy(wrapper6.aadc());
                    }

                    num6 = num7;
                    num5++;
                }
            }

            double num10 = 0.0;
            double num11 = 0.0;

            for (int m = num4; m < num5; m++)
            {
                CategoryGroup wrapper7 = (CategoryGroup) arrayList2[m];
                wrapper7.aacv(this.offsetX + num10);
                wrapper7.aacw(this.offsetY + num11);
                if (horizontal)
                {
                    num11 += wrapper7.aada();
                }
                else
                {
                    num10 += wrapper7.aacz();
                }
            }
        }

        return arrayList;
    }

    /// <summary>
    /// Sizes rects[start..end], both inclusive, as one strip spanning the shorter remaining side,
    /// and returns the ratio computed for rects[end].
    /// </summary>
    private double LayoutRow(ArrayList rects, int start, int end, bool bHorizontal)
    {
        CategoryGroup wrapper;
        double num = 0.0;
        for (int i = start; i <= end; i++)
        {
            wrapper = (CategoryGroup) rects[i];
            num += wrapper.aadd();
        }

        double num2;
        double num3;
        // Every item gets the strip's thickness, sum/side × 100, which undoes the division by 100
        // in the scale factors; the side is split in proportion to aadd(). Example: a total of 600
        // against a side of 300 gives a thickness of 200.
        if (bHorizontal)
        {
            num2 = num / this.remainingHeight * 100.0;
            num3 = this.remainingHeight;
        }
        else
        {
            num3 = num / this.remainingWidth * 100.0;
            num2 = this.remainingWidth;
        }

        double num4 = 0.0;
        for (int j = start; j <= end; j++)
        {
            wrapper = (CategoryGroup) rects[j];
            if (bHorizontal)
            {
                wrapper.aacz(num2);
                wrapper.aada(num3 * (wrapper.aadd() / num));
            }
            else
            {
                wrapper.aacz(num2 * (wrapper.aadd() / num));
                wrapper.aada(num3);
            }

            // Taking the larger of the ratio and its inverse keeps the value at 1 or more; each
            // pass overwrites num4.
            num4 = Math.Max(wrapper.aadc() / wrapper.aadb(), wrapper.aadb() / wrapper.aadc());
        }

        return num4;
    }

    private bool IsWider(double num, double num2)
    {
        // The comparison is strict, so a square area uses vertical mode.
        return num > num2;
    }

    private sealed class WeightComparer : IComparer
    {
        /// <summary>
        /// Orders by descending aacw(): returns -1 only when x is strictly heavier and 1 otherwise,
        /// so equal weights never compare as 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            CategoryGroup wrapper2 = (CategoryGroup) x;
            CategoryGroup wrapper = (CategoryGroup) y;
            if (!(wrapper2.aacw() - wrapper.aacw() > 0.0))
            {
                return 1;
            }

            return -1;
        }
    }
}
