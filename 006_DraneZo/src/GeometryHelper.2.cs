/// <summary>
/// Inspects a list of mms points and, from differences of their djjn values, sets three flags on
/// page.aqmu (fqnj, fqnk and fqnn), then adds a pks fragment to fqnh when only fqnn ends up set.
/// Simplify walks the list while keeping the last two points. It stops early when both differences
/// are zero, and otherwise chooses the flag settings by list length: two, three, or any other
/// count. ComputeCross, ComputeArea, GetFirstValue and GetSecondValue each resolve to the first
/// point's djjn. AreEqual and IsGreater compare aasy items by dspz.
/// </summary>
internal sealed class GeometryHelper : LayoutBase
{
    public GeometryHelper()
    {
        GeometryHelper.Setup(this);
    }

    protected static void Setup(GeometryHelper element)
    {
    }

    public static void Simplify(ObjectList<object> operands, PageModel page)
    {
        // Only a single point is caught here; an empty list falls through to the last branch,
        // which sets fqnn and adds a fragment with a delta of 0.
        if (operands.dwmw == 1) return;
        double deltaWidth = 0;
        double deltaWidthLast = 0;
        mms lastPoint = null;
        mms previousPoint = null;
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;

        int index = 0;
        while (index < operands.dwmw)
        {
            mms current = (mms)operands[index];
            // indexArray keeps the position of current, while index already points at the next
            // element.
            int indexArray = index++;

            if (null == lastPoint)
            {
                lastPoint = current;
            }
            else
            {
                deltaWidth = current.djjn - ComputeCross(page.aqmu, current, lastPoint, indexArray + 1);
                if (null != previousPoint)
                {
                    deltaWidthLast = current.djjn - ComputeCross(page.aqmu, current, previousPoint, indexArray + 1);
                }

                // deltaWidthLast only changes once previousPoint exists, that is from the third
                // point on. When both differences are zero, Simplify returns without touching the
                // page state.
                if (deltaWidth == 0 && deltaWidthLast == 0)
                {
                    flag3 = true;
                    break;
                }

                if (indexArray == 2 && deltaWidthLast == 0)
                {
                    flag = true;
                }

                // From the fifth point on, a zero difference to the point two back ends the scan,
                // and a zero difference to the previous point sets flag2.
                if (indexArray > 3)
                {
                    if (deltaWidthLast == 0)
                    {
                        flag3 = true;
                        break;
                    }

                    if (deltaWidth == 0)
                    {
                        flag2 = true;
                    }
                }

                previousPoint = lastPoint;
                lastPoint = current;
            }
        }

        if (flag3)
        {
            return;
        }

        if (operands.dwmw == 2)
        {
            if (deltaWidth > 0)
            {
                page.aqmu.fqnj = false;
                page.aqmu.fqnk = false;
                page.aqmu.fqnn = true;
            }
        }
        else if (operands.dwmw == 3)
        {
            if (deltaWidthLast > 0)
            {
                if (deltaWidth > 0)
                {
                    page.aqmu.fqnj = false;
                }

                page.aqmu.fqnk = false;
                page.aqmu.fqnn = true;
            }
        }
        else
        {
            page.aqmu.fqnj = flag;
            page.aqmu.fqnk = flag2;
            page.aqmu.fqnn = true;
        }

        // In the two- and three-point branches the flags change only when a difference is
        // positive; otherwise whatever values aqmu already held decide this test.
        if ((page.aqmu.fqnn && !page.aqmu.fqnj) && !page.aqmu.fqnk)
        {
            pks fragment = pks.eecw(0d, deltaWidth);
            page.aqmu.fqnh.dwnh(fragment);
        }
    }

    public static double GetFirstValue(mms first, mms second)
    {
        return first.djjn;
    }

    public static double GetSecondValue(mms first, mms second)
    {
        return first.djjn;
    }

    public static double ComputeArea(mms first, mms second, double width, double height)
    {
        double result = first.djjn;
        return result;
    }

    public static double ComputeCross(vii state, mms first, mms second, int count)
    {
        return ComputeArea(first, second, GetSecondValue(first, second), GetFirstValue(first, second));
    }

    /// <summary>
    /// Passes both dspz values to MathUtil.cygz with a Tolerance of 1, then also requires equal
    /// results from __n878fa8535ab101765747d4fd.
    /// </summary>
    public static bool AreEqual(aasy first, aasy second)
    {
        if (!MathUtil.cygz(first.dspz, second.dspz, new Tolerance<double>(1d, true)))
        {
            return false;
        }

        return first.__n878fa8535ab101765747d4fd() == second.__n878fa8535ab101765747d4fd();
    }

    public static bool IsGreater(double value, aasy item)
    {
        return value > item.dspz;
    }
}
