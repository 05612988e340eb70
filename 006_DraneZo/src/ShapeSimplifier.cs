/*
 * Regroups the children of a ShapeGroup2 using geometric tests on their bounds. CleanupShapes
 * tries to lengthen each ShapeGroup path with neighbouring paths in its row, first ahead and then
 * behind, while MergeFragments gathers visible elements that overlap one another. Both passes skip
 * anything in the delete collection, collect the items they move in a PageLayout2 and call czxq on
 * the originals. Only after the loop do they add the collected items back to the group and Compact
 * it. TryBuildChain drives chain growth, consuming endpoint segments for as long as the region,
 * spacing and gap tests hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ShapeSimplifier {
    internal static bool CleanupShapes(ShapeGroup2 grp) {
        bool result = CleanupShapes(grp, new ElementCollection4());
        return result;
    }

    internal static bool CleanupShapes(ShapeGroup2 grp, ElementCollection4 delete) {
        if (grp == null) return false;
        PageLayout2 newChilds = new PageLayout2();
        bool Result = false;
        foreach (PositionedItem uws in grp.CollectElements(Orientation2.Horizontal, false)) {
            if (delete.fxxm(uws)) continue;
            // This value is captured before extension, so a change afterwards shows that the
            // element was altered and must be re-added to the group.
            PointF start = uws.czxu().__n06b793584f3feab7cd190933();
            // The || short-circuits, so the chain is extended behind only when extending ahead
            // changed nothing.
            bool changed = ExtendChain(uws, grp, newChilds, delete, false) || ExtendChain(uws, grp, newChilds, delete, true);
            if (start != uws.czxu().__n06b793584f3feab7cd190933()) {
                newChilds.AddElement(uws.czxu());
                uws.czxq();
            }
            Result |= changed;
        }

        grp.AddAll(newChilds);
        grp.Compact();
        return Result;
    }

    internal static bool TryFlattenShapes(ShapeGroup2 grp) {
        bool result = PathSegmenter.SplitSegments(grp, new ElementCollection4());
        return result;
    }

    internal static bool MergeFragments(ShapeGroup2 grp) {
        bool result = MergeFragments(grp, new ElementCollection4());
        return result;
    }

    internal static bool MergeFragments(ShapeGroup2 grp, ElementCollection4 delete) {
        if (grp == null) return false;
        // Elements of every orientation are examined; GroupLayout, excluded, invisible and
        // empty-bounds elements are skipped below.
        ElementCollection4 smaller = grp.CollectElements(Orientation2.All, true);
        PageLayout2 curChilds = new PageLayout2();
        bool Result = false;
        foreach (PositionedItem uws in smaller) {
            if (uws.czxu() is GroupLayout) continue;
            if (delete.fxxm(uws)) continue;
            if (!uws.czxu().IsVisible()) continue;
            if (!uws.czxu().GetBounds2().IsEmpty) {
                // Candidates are the elements inside this one's bounds, minus the element itself,
                // any GroupLayout and anything excluded.
                ElementCollection4 collide = grp.SelectWithin(uws.czxu().GetBounds2(), false);
                collide.fxxi(uws);
                RemoveGroupLayouts(collide);
                collide.fxxi(delete);
                bool newChilds = HasVisibleOverlap(uws, collide);
                if (newChilds) {
                    foreach (PositionedItem uws1 in collide) {
                        // When a neighbour is a text block with no singles, its contents are moved
                        // out, and the pair is handled without being re-added.
                        if (RemoveContained(uws1, curChilds)) {
                            uws1.czxq();
                            uws.czxq();
                            continue;
                        }
                        LayoutItem3 uws2 = uws1.czxu();
                        if (uws2 != null) {
                            ShapeGroup2 gus = uws2.GetLayoutInfo();
                            if (gus != null) {
                                gus.Compact();
                            }
                            // Flagged items are not re-added, although czxq is still called on
                            // them below.
                            if (!uws2.IsFlagged()) {
                                curChilds.AddElement(uws2);
                            }
                        }
                        LayoutItem3 search = uws.czxu();
                        if (search != null) {
                            ShapeGroup2 iDo = search.GetLayoutInfo();
                            if (iDo != null) {
                                iDo.Compact();
                            }
                            if (!search.IsFlagged()) {
                                curChilds.AddElement(search);
                            }
                        }

                        uws1.czxq();
                        uws.czxq();
                    }
                }

                Result |= newChilds;
            }
        }

        grp.AddAll(curChilds);
        grp.Compact();
        return Result;
    }

    /// <summary>
    /// Acts only on a ScriptTextBlock whose GetSingleCount is zero. Each item from
    /// ToElementCollection moves into newChilds, and the result is true only if at least one item
    /// moved, so an empty block returns false.
    /// </summary>
    internal static bool RemoveContained(PositionedItem uws, PageLayout2 newChilds) {
        ScriptTextBlock elem = null;
        bool Result = false;
        ScriptTextBlock text = uws.czxu() as ScriptTextBlock;
        if (text != null) {
            elem = text;
        }

        if (elem != null && elem.GetSingleCount() == 0) {
            ElementCollection4 elems = elem.ToElementCollection();
            foreach (PositionedItem uwbs in elems) {
                Result = true;
                newChilds.AddElement(uwbs.czxu());
                uwbs.czxq();
            }
        }

        return Result;
    }

    /// <summary>
    /// Copies segment 0 of path[index] into newPath; with del set, czxq is also called on that
    /// segment.
    /// </summary>
    internal static void MoveFirstPart(ShapeGroup path, int index, ShapeGroup newPath, bool del) {
        PositionedItem uws = path[index].CreateSegment(0);
        newPath.AddElement(uws.czxu());
        if (del) uws.czxq();
    }

    private static bool ExtendChain(PositionedItem uws, ShapeGroup2 parent, PageLayout2 newChilds, ElementCollection4 delete, bool last) {
        ElementCollection4 cur;
        ShapeGroup path;
        bool myResult = false;
        // last picks the row behind the element and otherwise the row ahead; both calls use the
        // same 0.3 and 0 arguments.
        cur = last ? parent.CollectRowBehind(uws, 0.3f, 0f) : parent.CollectRowAhead(uws, 0.3f, 0f);
        RemoveGroupLayouts(cur);
        cur.fxxi(delete);
        if (CanExtend(cur, uws)) {
            path = uws.czxu() as ShapeGroup;
            if (path == null) {
                throw new InvalidOperationException(StringTable5.Lookup(-844710103));
            }
            // The anchor is the first segment's first item when growing behind, and the last
            // segment's first item when growing ahead.
            LayoutItem3 pos = last ? path[0][0] : path[path.GetCount() - 1][0];
            ShapeGroup part;
            if (TryBuildChain(pos, cur, out part, parent, last)) {
                path.AddElement(part);
                myResult = true;
                // Every neighbour still in cur after TryBuildChain has pruned emptied paths is
                // moved into newChilds.
                foreach (PositionedItem uws1 in cur) {
                    newChilds.AddElement(uws1.czxu());
                    uws1.czxq();
                }
            }
        }

        return myResult;
    }

    private static void RemoveGroupLayouts(ElementCollection4 list) {
        // The loop walks backwards, so removing an index never shifts an entry that has not yet
        // been checked.
        for (int i = list.fxxs() - 1; i >= 0; i--) {
            if (list[i].czxu() is GroupLayout) {
                list.fxxj(i);
            }
        }
    }

    internal static bool TryBuildChain(LayoutItem3 initSegBp1, ElementCollection4 initPoints, out ShapeGroup part, ShapeGroup2 parent, bool last) {
        List<LayoutItem3> segBp1s;
        bool result;
        bool changed = false;
        part = null;
        segBp1s = new List<LayoutItem3>();
        segBp1s.Add(initSegBp1);
        do {
            // points holds the nearest endpoint segment of each candidate path, and startPoints
            // holds the one just inside it; last is passed as CollectEndpoints' first flag.
            ElementCollection4 points = CollectEndpoints(initPoints, last, false);
            ElementCollection4 startPoints = CollectEndpoints(initPoints, last, true);
            result = AllShareRegion(segBp1s, points);
            // && binds tighter than ||, so the test is region AND ((uniform spacing AND clear
            // region) OR detached from the start).
            result &= HasUniformSpacing(segBp1s, points) && IsRegionClear(initSegBp1, points, parent) || IsDetachedFromStart(points, startPoints, initSegBp1);
            if (result) {
                changed = true;
                if (part == null) part = new ShapeGroup();
                // The consumed endpoints become the new frontier that the next round's region and
                // spacing tests compare against.
                segBp1s.Clear();
                foreach (PositionedItem uws in points) {
                    segBp1s.Add(uws.czxu());
                    uws.czxq();
                }

                part.SetElements(segBp1s);
                // Paths emptied by consuming their endpoints are dropped from initPoints before
                // the loop condition looks at it.
                PruneEmptyGroups(initPoints);
            }

            result &= !initPoints.fxxf();
        } while (result);

        // The seed segment is taken out of the built part; changed is true if any round passed.
        if (part != null) part.RemoveElement(initSegBp1);
        return changed;
    }

    private static bool IsDetachedFromStart(ElementCollection4 points, ElementCollection4 startPoints, LayoutItem3 segBp1) {
        float summ = 0f;
        float medStart;
        int i, j;
        int len = 0;

        medStart = 0f;
        // summ averages the vertical gap over every point and start-point pair, and medStart
        // averages each point's gap to the seed. Example: two points and two start points with
        // pair gaps summing to 8 give 2; seed gaps of 1 and 1 give 1, so the result is true.
        for (i = 0; i < points.fxxs(); ++i) {
            for (j = 0; j < startPoints.fxxs(); ++j) {
                ++len;
                summ += (float) TextBlockGeometry.VerticalGap(points[i].czxu(), startPoints[j].czxu());
            }

            medStart += (float) TextBlockGeometry.VerticalGap(points[i].czxu(), segBp1);
        }

        medStart /= points.fxxs();
        // With no start points, len is 0, the float division yields NaN and both comparisons fail,
        // so the result is false.
        summ /= len;

        return summ > 1f && medStart < summ;
    }

    private static bool IsRegionClear(LayoutItem3 initSegBp1, ElementCollection4 initPoints, ShapeGroup2 parent) {
        bool myResult = true;
        RectangleF box = initSegBp1.GetBounds2();
        foreach (PositionedItem uws in initPoints) {
            // The search box spans the seed and the owners of every endpoint, not only the
            // endpoints themselves.
            box = RectangleF.Union(box, uws.czxu().GetOwner().GetBounds2());
        }

        {
            ElementCollection4 elems = parent.SelectWithin(box, 0.001f);

            foreach (PositionedItem uwr in elems) {
                if (uwr.czxu() is ShapeGroup2) {
                    ShapeGroup2 grp = (ShapeGroup2) uwr.czxu();
                    // A wide group with fewer than two elements is skipped even if its GetCount is
                    // three or more. Otherwise, a wide group with two or more elements, or any
                    // group with GetCount of three or more, blocks the chain.
                    if (TextBlockGeometry.HasLargeAspectRatio(uwr.czxu())) {
                        if (grp.CountElements() < 2) continue;
                        myResult = false;
                        break;
                    }

                    if (grp.GetCount() >= 3) {
                        myResult = false;
                        break;
                    }
                }
            }

            return myResult;
        }
    }

    internal static bool AllShareRegion(List<LayoutItem3> initPoints, ElementCollection4 list) {
        // An empty list fails at once, while an empty initPoints with a non-empty list passes; the
        // break leaves only the inner loop, but result stays false.
        bool result = !list.fxxf();
        foreach (LayoutItem3 item in initPoints) {
            foreach (PositionedItem uws in list) {
                if (TextBlockGeometry.IsNearOrOverlapping(item, uws.czxu())) continue;
                result = false;
                break;
            }
        }

        return result;
    }

    private static bool HasUniformSpacing(List<LayoutItem3> initPoints, ElementCollection4 list) {
        bool result = !list.fxxf() && initPoints.Count != 0;
        if (result) {
            PositionedItem prev = null;
            List<double> dist = new List<double>();
            foreach (PositionedItem uws in list) {
                if (prev != null) {
                    double d = TextBlockGeometry.HorizontalGap(uws.czxu(), prev.czxu());
                    dist.Add(d);
                }

                prev = uws;
            }

            if (dist.Count != 0) {
                double max = MathUtils.gpgp(dist);
                // The test passes when gpgp over the gaps is zero or at most 0.75: 0.6 gives 2.0
                // and passes, while 0.9 gives 3.0 and fails. A single item yields no gaps and
                // passes.
                result = max != 0 ? max / 0.3f <= 2.5 : true;
            }
        }

        return result;
    }

    internal static void PruneEmptyGroups(ElementCollection4 path) {
        ShapeGroup seg;
        // The loop runs backwards for the same index reason as RemoveGroupLayouts; each path is
        // compacted before its emptiness is tested.
        for (int i = path.fxxs() - 1; i >= 0; i--) {
            PositionedItem last = path[i];
            ShapeGroup curSeg = last.czxu() as ShapeGroup;
            if (curSeg == null) continue;
            seg = curSeg;
            seg.Compact();
            if (seg.IsEmptyLayout()) {
                last.czxq();
                path.fxxj(i);
            }
        }
    }

    private static ElementCollection4 CollectEndpoints(ElementCollection4 list, bool first, bool recalc) {
        ElementCollection4 found = new ElementCollection4();
        foreach (PositionedItem uws in list) {
            ShapeGroup path = uws.czxu() as ShapeGroup;
            if (path != null) {
                if (path.CountElements() == 0) {
                    uws.czxq();
                    continue;
                }

                // With three segments, recalc picks segment 1 from either end, while the plain
                // endpoint is segment 2 with first set and segment 0 without. recalc adds nothing
                // for a one-segment path.
                if (recalc) {
                    if (first) {
                        if (path.GetCount() - 2 >= 0) found.fxxh(path[path.GetCount() - 2].CreateSegment(0));
                    } else {
                        if (path.GetCount() > 1) found.fxxh(path[1].CreateSegment(0));
                    }
                } else {
                    if (first) {
                        found.fxxh(path[path.GetCount() - 1].CreateSegment(0));
                    } else {
                        found.fxxh(path[0].CreateSegment(0));
                    }
                }
            }

            ContourMarker line = uws.czxu() as ContourMarker;
            if (line != null) {
                found.fxxh(uws);
            }
        }

        return found;
    }

    private static bool CanExtend(ElementCollection4 list, PositionedItem grp) {
        if (!(grp.czxu() is ShapeGroup)) return false;
        foreach (PositionedItem uws in list) {
            // Any neighbour with a large aspect ratio, or an aspect ratio above 1, stops the
            // extension.
            if (!TextBlockGeometry.HasLargeAspectRatio(uws.czxu()) && !(TextBlockGeometry.AspectRatio(uws.czxu()) > 1f)) continue;
            return false;
        }

        RectangleF listRect = list.fxxk();
        RectangleF grpRect = grp.czxu().GetBounds2();
        // Alignment is tried in both argument orders, and either one passing allows the extension.
        if (!TextBlockGeometry.IsHorizontallyAligned(grpRect, listRect)) return TextBlockGeometry.IsHorizontallyAligned(listRect, grpRect);
        return true;
    }

    private static bool HasVisibleOverlap(PositionedItem grp, ElementCollection4 list) {
        bool Result = false;
        foreach (PositionedItem uws in list) {
            if (!uws.czxu().IsVisible()) continue;
            RectangleF int1 = RectangleF.Intersect(grp.czxu().GetBounds2(), uws.czxu().GetBounds2());
            // For a nested ShapeGroup2, an intersection is not enough: the overlap must hold
            // recursively for its elements inside the intersection. Only then is the group
            // compacted and handed to czxv.
            if (!int1.IsEmpty && uws.czxu() is ShapeGroup2) {
                ShapeGroup2 gus = (ShapeGroup2) uws.czxu();
                ElementCollection4 smaller = gus.SelectWithin(int1);

                if (HasVisibleOverlap(grp, smaller)) {
                    Result = true;
                    gus.Compact();
                    uws.czxv(gus);
                }
            } else if (!int1.IsEmpty) {
                Result = true;
            }
        }

        return Result;
    }

    internal static int GetMergeLimit() {
        return 5;
    }
}
