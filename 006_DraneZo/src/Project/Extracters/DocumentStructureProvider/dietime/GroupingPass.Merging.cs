/*
 * Regroups the children of a LayoutRow during the grouping passes. Neighbouring nodes are folded
 * into TextLineLayout3 lines, inner rows with one element are unwrapped, qualifying inner rows are
 * collapsed into a single line, and ScriptedAtom items at a nearly equal Y location are banded
 * into lines. A node is always moved in two steps: it is added to its new container, then the slot
 * it came from is cleared, so the caller has to prune emptied slots afterwards. Cursors in the
 * excluded set are skipped, and the boolean results feed the caller's repeat-until-unchanged
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Project.Extracters.DocumentStructureProvider.dietime
{
    internal sealed partial class GroupingPass
    {
        /// <summary>
        /// Folds the second cursor's node into a line held by the first cursor. An existing
        /// TextLineLayout3 in the first slot is reused; otherwise a new line wraps the first node,
        /// takes over its GetNext link and replaces it in that slot. The second slot is cleared
        /// only when AddElement accepts its node. The result is true if either add succeeded.
        /// </summary>
        private static bool MergeIntoLine(GridCursor first, GridCursor second)
        {
            TextLineLayout3 line;
            bool merged = false;
            if (first.GetCurrent() is TextLineLayout3)
            {
                line = (TextLineLayout3)first.GetCurrent();
            }
            else
            {
                line = new TextLineLayout3();
                // The link is read before the swap so that the new line can inherit it from the
                // node it replaces.
                PathNode2 parent = first.GetCurrent().GetNext();
                if (line.AddElement(first.GetCurrent()))
                {
                    first.SetCurrent(line);
                    line.SetNext(parent);
                    merged = true;
                }
            }
            if (line.AddElement(second.GetCurrent()))
            {
                second.ClearCurrent();
                merged = true;
            }
            return merged;
        }

        /// <summary>
        /// Only a TextLineLayout3 in the second position can qualify. Against another line, the
        /// second line needs a non-zero average spacing at least as large as the vertical gap, a
        /// left edge at most 10 right of the first node, and a width less than four times the first
        /// node's width. Against a ScriptedAtom, it needs the spacing test plus a horizontal
        /// relation. In every case both nodes must share the same rotation.
        /// </summary>
        internal static bool IsCompatiblePair(PathNode2 first, PathNode2 second)
        {
            TextLineLayout3 line;
            var compatible = false;
            line = second as TextLineLayout3;
            if (line != null)
            {
                if (first is TextLineLayout3)
                {
                    // Example: a line at X=12 with width 200 against a first line at X=5 with
                    // width 60 gives an offset of 7 (within 10) and a width ratio of 3.33 (under
                    // 4). The offset test is one-sided, so a second line lying far to the left
                    // still passes it.
                    compatible = line.GetAverageSpacing() != 0 && (line.GetAverageSpacing() >= LayoutMath.VerticalGapBetween(first, second) && line.GetBounds2().X - first.GetBounds2().X <= 10 && line.GetBounds2().Width / first.GetBounds2().Width < 4);
                }
                else if (first is ScriptedAtom)
                {
                    compatible = line.GetAverageSpacing() >= LayoutMath.VerticalGapBetween(first, second) && LayoutMath.AreHorizontallyRelated(first, second);
                }
            }
            return compatible && second.GetRotation() == first.GetRotation();
        }

        /// <summary>
        /// Replaces each non-excluded inner LayoutRow that holds exactly one element with that
        /// element, and repoints the element's GetNext link at this row. Rows with zero or several
        /// elements are left as they are.
        /// </summary>
        private static bool UnwrapSingleRows(LayoutRow row, SortedItems excluded)
        {
            bool unwrapped = false;
            foreach (var cursor in row)
            {
                if (!(cursor.GetCurrent() is LayoutRow))
                {
                    continue;
                }
                if (!excluded.Contains(cursor))
                {
                    var inner = (LayoutRow)cursor.GetCurrent();
                    if (inner.CountElements() == 1)
                    {
                        cursor.SetCurrent(inner[0][0]);
                        cursor.GetCurrent().SetNext(row);
                        unwrapped = true;
                    }
                }
            }
            return unwrapped;
        }

        /// <summary>
        /// Gathers ScriptedAtom children, including one-element lines whose only element is a
        /// ScriptedAtom, into bands, then turns each band of two or more into lines on this row.
        /// Every other child acts as an obstacle. When joining the next member would make the
        /// line's bounds intersect an obstacle, the line built so far is closed and a new one is
        /// started. Members are cleared from their old slots.
        /// </summary>
        private static void GroupScriptedAtoms(LayoutRow row)
        {
            List<GridCursor> atoms = new List<GridCursor>();
            List<GridCursor> others = new List<GridCursor>();
            foreach (var cursor in row)
            {
                if (cursor.GetCurrent() is ScriptedAtom)
                {
                    atoms.Add(cursor);
                    continue;
                }
                TextLineLayout3 line = cursor.GetCurrent() as TextLineLayout3;
                // With exactly one element, the loop below checks only that element.
                if (line != null 
                && line.CountElements() == 1)
                {
                    bool holdsAtom = false;
                    foreach (var item in line)
                    {
                        if (item.GetCurrent() is ScriptedAtom)
                        {
                            atoms.Add(cursor);
                            holdsAtom = true;
                            break;
                        }
                    }
                    if (holdsAtom)
                    {
                        continue;
                    }
                }
                others.Add(cursor);
            }
            List<List<GridCursor>> bands = new List<List<GridCursor>>();
            for (int index = 0; index < atoms.Count; index++)
            {
                GridCursor atom = atoms[index];
                if (index == 0)
                {
                    List<GridCursor> firstBand = new List<GridCursor>();
                    firstBand.Add(atom);
                    bands.Add(firstBand);
                }
                else
                {
                    bool placed = false;
                    foreach (List<GridCursor> band in bands)
                    {
                        PathNode2 bandHead = band[0].GetCurrent();
                        PathNode2 candidate = atom.GetCurrent();
                        // A candidate is compared with the band's first member, not its latest
                        // one. Example: if NearlyEqual judges Y values of 100 and 100.2 equal,
                        // atoms at 100, 100.2 and 140 form the bands {100, 100.2} and {140}.
                        if (LayoutMath.NearlyEqual(bandHead.GetLocation().Y, candidate.GetLocation().Y))
                        {
                            placed = true;
                            band.Add(atom);
                            break;
                        }
                    }
                    if (!placed)
                    {
                        List<GridCursor> newBand = new List<GridCursor>();
                        newBand.Add(atom);
                        bands.Add(newBand);
                    }
                }
            }
            List<TextLineLayout3> lines = new List<TextLineLayout3>();
            foreach (List<GridCursor> band in bands)
            {
                // A band with a single atom is left where it is.
                if (band.Count >= 2)
                {
                    TextLineLayout3 current = new TextLineLayout3();
                    for (int position = 0; position < band.Count; position++)
                    {
                        GridCursor member = band[position];
                        if (position == 0)
                        {
                            current.AddElement(member.GetCurrent());
                            member.ClearCurrent();
                        }
                        else
                        {
                            RectangleF joined = System.Drawing.RectangleF.Union(current.GetBounds2(), member.GetCurrent().GetBounds2());
                            foreach (var other in others)
                            {
                                if (joined.IntersectsWith(other.GetCurrent().GetBounds2()))
                                {
                                    // The interrupted line is added to the row at once, while the
                                    // last open line of each band is collected and added after all
                                    // bands are done.
                                    row.AddElement(current);
                                    current = new TextLineLayout3();
                                    break;
                                }
                            }
                            current.AddElement(member.GetCurrent());
                            member.ClearCurrent();
                        }
                    }
                    if (current.CountElements() > 0)
                    {
                        lines.Add(current);
                    }
                }
            }
            foreach (TextLineLayout3 finished in lines)
            {
                row.AddElement(finished);
            }
        }

        /// <summary>
        /// For each visible, non-excluded inner LayoutRow, either collapses it into one
        /// TextLineLayout3 when ShouldFlatten agrees, or groups its ScriptedAtom children in place.
        /// A collapse moves every child across and gives the line the inner row's GetNext link.
        /// Only a collapse sets the result; GroupScriptedAtoms changes the tree without being
        /// reported.
        /// </summary>
        private static bool FlattenRows(LayoutRow row, SortedItems excluded)
        {
            bool flattened = false;
            foreach (var cursor in row)
            {
                if (cursor.GetCurrent().IsVisible()
                    && cursor.GetCurrent() is LayoutRow
                    && !excluded.Contains(cursor)
                )
                {
                    LayoutRow inner = (LayoutRow)cursor.GetCurrent();
                    if (ShouldFlatten(inner))
                    {
                        TextLineLayout3 line = new TextLineLayout3();
                        line.SetNext(inner.GetNext());
                        foreach (var child in inner)
                        {
                            line.AddElement(child.GetCurrent());
                            child.ClearCurrent();
                        }
                        cursor.SetCurrent(line);
                        flattened = true;
                        continue;
                    }
                    GroupScriptedAtoms(inner);
                }
            }
            return flattened;
        }

        /// <summary>
        /// Returns true when every child is a ShapeSequence, or a non-empty TextLineLayout3 made
        /// only of ShapeSequence items. An empty line or any other kind of node gives false, and a
        /// row with no children gives true.
        /// </summary>
        private static bool ContainsOnlyShapes(LayoutRow row)
        {
            foreach (var cursor in row)
            {
                if (cursor.GetCurrent() is ShapeSequence)
                {
                    continue;
                }
                var line = cursor.GetCurrent() as TextLineLayout3;
                if (line != null
                    && line.CountElements() > 0)
                {
                    foreach (var item in line)
                    {
                        if (!(item.GetCurrent() is ShapeSequence))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// First test: the row is horizontal, its first element is a wide region, it has a narrow
        /// item, and no child is a line, a row, or a node with an aspect ratio of 3.5 or more. If
        /// that test fails, the fallback flattens a row with at least two elements that are all
        /// wide and not made only of shapes. Example: a child with aspect ratio 4 fails the first
        /// test, but three wide text children still pass the fallback.
        /// </summary>
        private static bool ShouldFlatten(LayoutRow row)
        {
            bool flatten = row.IsHorizontal()
                && LayoutMath.IsWideRegion(row[0][0])
                && row.HasNarrowItem();
            foreach (var cursor in row)
            {
                if (cursor.GetCurrent() is TextLineLayout3
                    || cursor.GetCurrent() is LayoutRow
                    || LayoutMath.AspectRatio(cursor.GetCurrent()) >= 3.5
                )
                {
                    flatten = false;
                    break;
                }
            }
            if (!flatten)
            {
                flatten = row.CountElements() >= 2 && row.AllWide() && !ContainsOnlyShapes(row);
            }
            return flatten;
        }
    }
}
