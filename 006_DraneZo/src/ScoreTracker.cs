/// <summary>
/// Assigns a ChartNode's LineStyle from the ProviderRegistry3 values by comparing its left, right
/// and center counts, its boundaries, and the alignment of its bars and of the previous node.
/// Resolve drives this and acts only while the style is FirstProvider. It tries TryMatchCenter,
/// TryKeepPosition, ClassifyCluster and ShouldAdvance in turn, stopping at the first that settles
/// the style, then falls back to comparing counts, and two late checks against the layout grid can
/// still override the result. The helpers are static and keep no state; only Level, exposed to
/// dynamic member lookup, lives on the instance.
/// </summary>
internal sealed class ScoreTracker : DynamicMemberBase {
    public int Level;

    public ScoreTracker() {
        Initialize(this);
    }

    protected static void Initialize(ScoreTracker a) {
        a.Level = 2;
    }

    /// <summary>
    /// Compares the left boundary c with the spacing d using tolerance b, which Resolve passes as
    /// 29: inside the tolerance gives FourthProvider, a larger boundary gives ThirdProvider, and
    /// anything else gives SecondProvider; for example c = 50 and d = 20, if IsWithinPercent
    /// rejects them, gives ThirdProvider.
    /// </summary>
    public static ProviderRegistry3 Classify(ChartNode a, int b) {
        double c = a.GetLeftBoundary();
        double d = a.GetSpacing();
        // A zero left boundary falls back to the left clearance; when that is also zero there is
        // nothing to compare, so SecondProvider is returned.
        if (a.GetLeftBoundary() == 0) {
            if (a.GetLeftClearance() != 0) {
                c = a.GetLeftClearance();
            } else {
                return ProviderRegistry3.SecondProvider;
            }
        }

        if (d == 0) {
            return ProviderRegistry3.SecondProvider;
        }

        if (PixelMath.IsWithinPercent(c, d, b)) {
            return ProviderRegistry3.FourthProvider;
        }

        if (c > d) {
            return ProviderRegistry3.ThirdProvider;
        }

        return ProviderRegistry3.SecondProvider;
    }

    /// <summary>
    /// True when both the right and left counts reach the container's item count minus one on a
    /// multi-line layout and the node is wider than 70% of the grid, or when the node ties its
    /// counts or is last and lines up with a FifthProvider predecessor.
    /// </summary>
    public static bool ShouldAdvance(ChartNode a, GridLayout3 b) {
        int c = a.GetCountIndex().GetRightCount();
        int d = a.GetCountIndex().GetLeftCount();
        a.GetCountIndex().GetCenterCount();
        if (c > 0) {
            // With 5 container items, right and left counts of 4 pass the count test, and a grid
            // width of 100 then needs a node width above 70.
            if (c >= a.GetContainer().Items.Count - 1 && d > 0 && d >= a.GetContainer().Items.Count - 1 && a.GetLayout().HasMultipleLines && a.Width() > b.Width() * 0.7) {
                return true;
            }
        }

        // && binds tighter than ||, so this reads as: (left equals right and center) or the node
        // is last.
        if (d == c && d == a.GetCountIndex().GetCenterCount() || a.IsLast()) {
            if (a.Previous != null && (object)a.Previous.LineStyle == (object)ProviderRegistry3.FifthProvider) {
                if (!a.HasFirstMark && PixelMath.AreApproximatelyEqual(a.YMin, a.Previous.YMin, default(OptionalValue<double>)) || a.HasFirstMark && PixelMath.AreApproximatelyEqual(a.XMin, a.Previous.XMin, default(OptionalValue<double>))) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false as soon as any node in the layout has a lower span under b minus a quarter of
    /// this node's height; for b = 100 and height 40 the cutoff is 90. An empty node list returns
    /// true.
    /// </summary>
    public static bool AllBelowThreshold(ChartNode a, double b) {
        int c = 0;
        DynamicArray<object> d = a.GetLayout().GetNodes();
        while(c < d.Count) {
            ChartNode e = (ChartNode)d[c];
            c++;
            if (e.GetLowerSpan() < b - a.Height() / 4) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Needs both LeftItem and RightItem, and a left boundary and spacing within a ratio of 1.2 of
    /// each other; for example 10 and 11 give 1.1.
    /// </summary>
    public static bool TryMatchCenter(ChartNode a) {
        int b = a.GetCountIndex().GetRightCount();
        int c = a.GetCountIndex().GetLeftCount();
        if (a.LeftItem != null) {
            // If either value is zero, the double division yields infinity or NaN and the
            // comparison is false, so the ratio test fails without throwing.
            if (a.RightItem != null && System.Math.Max((double)a.GetLeftBoundary(), (double)a.GetSpacing()) / System.Math.Min((double)a.GetLeftBoundary(), (double)a.GetSpacing()) < 1.2d) {
                if (c < b || PixelMath.Min(c, b) == a.GetCountIndex().GetCenterCount() || PixelMath.ComputeSpreadRatio(c, b) < 1.0d) {
                    // FifthProvider requires the left count to equal the center count, a first
                    // node, a left boundary under 1.2 times that node's left edge, and a cluster
                    // that also classifies as FifthProvider; otherwise FourthProvider is chosen.
                    if (c == a.GetCountIndex().GetCenterCount() && a.GetFirstNode() != null && a.GetLeftBoundary() < a.GetFirstNode().GetLeftEdge() * 1.2d && (object)ClassifyCluster(a) == (object)ProviderRegistry3.FifthProvider) {
                        a.LineStyle = ProviderRegistry3.FifthProvider;
                    } else {
                        a.LineStyle = ProviderRegistry3.FourthProvider;
                    }

                    return true;
                }
            }
        }

        // This path returns true without assigning LineStyle, so Resolve stops with the style
        // still FirstProvider.
        if (a.LeftItem != null && a.RightItem != null && a.GetLeftBoundary() < a.GetSpacing()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Copies the previous node's style when this node lines up with it on that style's axis: XMin
    /// for ThirdProvider, CenterX for FourthProvider, and YMin plus exactly one bar for
    /// SecondProvider. Neither node may be the last.
    /// </summary>
    public static bool TryKeepPosition(ChartNode a) {
        if (a.Previous != null && !a.IsLast() && !a.Previous.IsLast()) {
            if ((object)a.Previous.LineStyle == (object)ProviderRegistry3.ThirdProvider) {
                if (PixelMath.AreApproximatelyEqual(a.XMin, a.Previous.XMin, default(OptionalValue<double>))) {
                    a.LineStyle = ProviderRegistry3.ThirdProvider;
                    return true;
                }
            }

            if ((object)a.Previous.LineStyle == (object)ProviderRegistry3.FourthProvider) {
                if (PixelMath.AreApproximatelyEqual(a.CenterX(), a.Previous.CenterX(), default(OptionalValue<double>))) {
                    a.LineStyle = ProviderRegistry3.FourthProvider;
                    return true;
                }
            }

            if ((object)a.Previous.LineStyle == (object)ProviderRegistry3.SecondProvider) {
                if (PixelMath.AreApproximatelyEqual(a.YMin, a.Previous.YMin, default(OptionalValue<double>)) && a.Bars != null && a.Bars.Count == 1) {
                    a.LineStyle = ProviderRegistry3.SecondProvider;
                    return true;
                }
            }
        }

        return false;
    }

    public static void Resolve(ChartNode a) {
        // Only FirstProvider nodes are resolved, so a style already assigned stays as it is and
        // repeated calls do nothing.
        if ((object)a.LineStyle != (object)ProviderRegistry3.FirstProvider) {
            return;
        }

        int b = a.GetCountIndex().GetRightCount();
        int c = a.GetCountIndex().GetLeftCount();
        a.GetCountIndex().GetCenterCount();
        a.GetLineHeight();
        if (TryMatchCenter(a)) {
            return;
        }

        if (TryKeepPosition(a)) {
            return;
        }

        ProviderRegistry3 d = ClassifyCluster(a);
        if ((object)d != (object)ProviderRegistry3.FirstProvider) {
            a.LineStyle = d;
            return;
        }

        GridLayout3 e = a.GetLayout().Grid;
        if (ShouldAdvance(a, e)) {
            a.LineStyle = ProviderRegistry3.FifthProvider;
            return;
        }

        int f = 29;
        // Each branch keys on which count is largest; a tie not listed here, such as left 3,
        // center 3, right 1, matches no branch and leaves the style unchanged before the
        // overrides.
        if (c == b && c == a.GetCountIndex().GetCenterCount() || a.IsLast()) {
            a.LineStyle = Classify(a, f);
        } else if (c > b && c > a.GetCountIndex().GetCenterCount()) {
            a.LineStyle = ProviderRegistry3.SecondProvider;
        } else if (b > c && b >= a.GetCountIndex().GetCenterCount()) {
            if (b == a.GetCountIndex().GetCenterCount()) {
                a.LineStyle = Classify(a, f);
                // When the right and center counts tie, a SecondProvider result from Classify
                // becomes ThirdProvider if the left clearance exceeds 5 and the back span is zero,
                // and FourthProvider otherwise.
                if ((object)a.LineStyle == (object)ProviderRegistry3.SecondProvider) {
                    if (a.GetLeftClearance() > 5.0d && a.GetBackSpan() == 0) {
                        a.LineStyle = ProviderRegistry3.ThirdProvider;
                    } else {
                        a.LineStyle = ProviderRegistry3.FourthProvider;
                    }
                }
            } else {
                a.LineStyle = ProviderRegistry3.ThirdProvider;
            }
        } else if (a.GetCountIndex().GetCenterCount() > b && a.GetCountIndex().GetCenterCount() > c) {
            a.LineStyle = ProviderRegistry3.FourthProvider;
        }

        // These overrides run after every branch above, so they can replace any style chosen
        // there, including one from Classify.
        if (IsSameValueInRange(a, e) && IsSameSecondValue(a, e) && !IsNearLimit(a)) {
            a.LineStyle = ProviderRegistry3.ThirdProvider;
        }

        if (c == 0 && (object)a.LineStyle == (object)ProviderRegistry3.SecondProvider && IsFarFromLast(a, e) && a.Parent == null) {
            a.LineStyle = ProviderRegistry3.FourthProvider;
        }
    }

    /// <summary>
    /// True only when the grid and node centers are less than 10 apart and their widths are not
    /// within the 10 percent tolerance.
    /// </summary>
    public static bool IsFarFromLast(ChartNode a, GridLayout3 b) {
        if (!(PixelMath.GetSpread(b.CenterX(), a.CenterX()) < 10.0d)) {
            return false;
        }

        return !PixelMath.IsWithinPercent(b.Width(), a.Width(), 10.0d);
    }

    public static bool IsSameValueInRange(ChartNode a, GridLayout3 b) {
        return PixelMath.AreApproximatelyEqual(a.XMin, b.XMin, default(OptionalValue<double>));
    }

    public static bool IsSameSecondValue(ChartNode a, GridLayout3 b) {
        return !PixelMath.IsWithinPercent(a.YMin, b.YMin, b.Width() / 10.0d);
    }

    public static bool IsNearLimit(ChartNode a) {
        if (a.GetCountIndex().GetLeftCount() > a.GetCountIndex().GetRightCount()) {
            return true;
        }

        return a.GetExtent() < a.GetLineHeight() * 3.0d;
    }

    /// <summary>
    /// Classifies the node's bars by whether they share YMin, XMin and CenterX; fewer than two bars
    /// gives FirstProvider, and both YMin and XMin aligned gives FifthProvider.
    /// </summary>
    public static ProviderRegistry3 ClassifyCluster(ChartNode a) {
        if (a.Bars == null || a.Bars.Count < 2) {
            return ProviderRegistry3.FirstProvider;
        }

        LabelGroup b;
        bool c;
        bool d;
        int e = 0;
        bool f = true;
        bool g = false;
        c = true;
        d = true;
        bool h = true;
        double i = 0.0d;
        double j = 0.0d;
        double k = 0.0d;
        int m = a.Bars.Count;
        switch (m) {
            case 1:
                return ProviderRegistry3.FirstProvider;
            case 2:
                // With exactly two bars the tolerance is a sixth of the first bar's height, so a
                // height of 12 allows a difference of 2.
                double o = a.GetFirstBar().Height() / 6.0d;
                if (!PixelMath.AreApproximatelyEqual(a.GetFirstBar().YMin, ((LabelGroup)a.Bars[1]).YMin, new OptionalValue<double>(o, true))) {
                    c = false;
                }

                if (!PixelMath.AreApproximatelyEqual(a.GetFirstBar().XMin, ((LabelGroup)a.Bars[1]).XMin, new OptionalValue<double>(o, true))) {
                    d = false;
                }

                if (!PixelMath.AreApproximatelyEqual(a.GetFirstBar().CenterX(), ((LabelGroup)a.Bars[1]).CenterX(), new OptionalValue<double>(o, true))) {
                    h = false;
                }

                if (c && d) {
                    return ProviderRegistry3.FifthProvider;
                }

                if (h && !c) {
                    return ProviderRegistry3.FourthProvider;
                }

                if (d && !a.HasFirstMark) {
                    return ProviderRegistry3.ThirdProvider;
                }

                if (c && a.HasFirstMark) {
                    return ProviderRegistry3.SecondProvider;
                }

                return ProviderRegistry3.FirstProvider;
            // With three or more bars, the first bar sets one reference (YMin when HasFirstMark is
            // set, XMin otherwise) plus CenterX, and the second bar sets the other reference
            // without being checked against it.
            default:
                int n = 0;
                DynamicArray<object> l = a.Bars;
                while (n < l.Count) {
                    b = (LabelGroup)l[n];
                    n++;
                    g = e == a.Bars.Count - 1;
                    // Each comparison uses the current bar's own tolerance, its height divided by
                    // 2.1, so a bar 21 high allows about 10.
                    double p = b.Height() / 2.1d;
                    if (f) {
                        f = false;
                        if (a.HasFirstMark) {
                            i = b.YMin;
                        } else {
                            j = b.XMin;
                        }

                        k = b.CenterX();
                        e++;
                    } else {
                        if (e == 1) {
                            if (a.HasFirstMark) {
                                j = b.XMin;
                            } else {
                                i = b.YMin;
                            }
                        } else if (a.HasFirstMark) {
                            if (d && !PixelMath.AreApproximatelyEqual(j, b.XMin, new OptionalValue<double>(p, true))) {
                                d = false;
                            }
                        } else if (c && !PixelMath.AreApproximatelyEqual(i, b.YMin, new OptionalValue<double>(p, true))) {
                            c = false;
                        }

                        // g is true only for the last bar, since e counts the bars already
                        // processed, so the first bar's reference is checked against every later
                        // bar except the last.
                        if (!g) {
                            if (a.HasFirstMark) {
                                if (c && !PixelMath.AreApproximatelyEqual(i, b.YMin, new OptionalValue<double>(p, true))) {
                                    c = false;
                                }
                            } else if (d && !PixelMath.AreApproximatelyEqual(j, b.XMin, new OptionalValue<double>(p, true))) {
                                d = false;
                            }
                        }

                        if (h && !PixelMath.AreApproximatelyEqual(k, b.CenterX(), new OptionalValue<double>(p, true))) {
                            h = false;
                        }

                        e++;
                    }
                }

                if (c && d) {
                    return ProviderRegistry3.FifthProvider;
                }

                if (h) {
                    return ProviderRegistry3.FourthProvider;
                }

                if (d) {
                    return ProviderRegistry3.ThirdProvider;
                }

                return ProviderRegistry3.SecondProvider;
        }
    }

    /// <summary>
    /// For the Level key the value is stored truncated toward zero, so 2.9 sets Level to 2, while
    /// the untruncated value is returned; other keys go to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d) {
        if (b == 1298714369) {
            Level = (int)c;
            return c;
        }

        return base.GetDoubleWithFlag(a, b, c, d);
    }

    public override object SetValueWithFlag(string a, int b, object c, bool d) {
        if (b == 1298714369) {
            Level = StringOps.ToInt(c);
            return c;
        }

        return base.SetValueWithFlag(a, b, c, d);
    }

    public override object GetFlags(string a, int b, bool c, bool d, bool e) {
        if (b == 1298714369) {
            return Level;
        }

        return base.GetFlags(a, b, c, d, e);
    }

    public override double GetNumberWithFlags(string a, int b, bool c, bool d) {
        if (b == 1298714369) {
            return Level;
        }

        return base.GetNumberWithFlags(a, b, c, d);
    }

    public override void SetHandler(DynamicArray<string> a) {
        a.Add(StringDecoder2.GetString(1579381995));
        base.SetHandler(a);
    }
}
