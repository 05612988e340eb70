/*
 * Captures stack frames as ElementList3 lists, compares them and formats them as text.
 * ResolveCondition takes the current trace from ExceptionCapture and, unless both flags of its
 * argument are set, uses TrimToMatch to cut off the part that matches a trace taken inside this
 * class. NodesEqual and AppendNode both dispatch on the frame kind in aghf (0 to 4) and recurse
 * through the inner frame of kind 2.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class NodeFormatter
{
    public static ElementList3<object> CaptureStack()
    {
        // Skipping one frame leaves CaptureStack itself out. true asks for file and line
        // information.
        var lastNFrames = new StackTrace(1, true);
        return ExceptionCapture.BuildFrames(lastNFrames, default(Tolerance<int>));
    }

    public static ElementList3<object> ResolveCondition(Tolerance<bool> excludeFinalReturn)
    {
        // Frames are kept whole only when ctdq and ctdp are both true.
        bool keepAllFrames = excludeFinalReturn.ctdq && excludeFinalReturn.ctdp;
        var jsStackTraceFrames = ExceptionCapture.BuildFrames(ExceptionCapture.CurrentStackTrace(), default(Tolerance<int>));
        if (!keepAllFrames)
        {
            jsStackTraceFrames = TrimToMatch(jsStackTraceFrames, CaptureStack());
        }

        return jsStackTraceFrames;
    }

    public static string FormatNodes(ElementList3<object> arr)
    {
        var result = new TextBuilderWrapper();
        // Each frame is written after the same table string.
        for (int i = 0; i < arr.eviz; i++)
        {
            var ob = (njm)arr[i];
            result.Builder.Append(StringTable5.Lookup(-843927783));
            AppendNode(result, ob);
        }

        return result.Builder.ToString();
    }

    public static ElementList3<object> TrimToMatch(ElementList3<object> arrA, ElementList3<object> arrB)
    {
        // indexInA marks where the matching run starts in arrA, or -1 for none. Despite its name,
        // indexInB walks arrA.
        var indexInA = -1;
        int indexInB = -1;
        while (++indexInB < arrA.eviz)
        {
            // From each start position, arrB is scanned in order. A match records the start and
            // moves to the next arrA frame. A mismatch clears the start without moving back, so
            // the start survives only if the scan ends on a match. For example, with arrA [X, P,
            // Q] and arrB [P, Q], nothing matches from X. From P both frames match, indexInA
            // becomes 1, and [X] is returned.
            for (int i = 0, len = arrB.eviz; i < len; i++)
            {
                if (NodesEqual((njm)arrA[indexInB], (njm)arrB[i]))
                {
                    if (indexInA < 0)
                    {
                        indexInA = indexInB;
                    }

                    indexInB++;
                    if (indexInB < arrA.eviz)
                    {
                        continue;
                    }

                    break;
                }
                indexInA = -1;
            }

            if (indexInA >= 0)
            {
                break;
            }
        }

        if (indexInA >= 0)
        {
            // Keeps the frames before indexInA and drops the matched tail.
            return arrA.GetRange(0, new Tolerance<int>(indexInA, true));
        }

        // With no match, arrA is returned unchanged.
        return arrA;
    }

    public static bool NodesEqual(njm oa, njm ob)
    {
        // Two nulls are equal, and a null never equals a non-null.
        if (oa == null)
        {
            if (ob == null) return true;
            return false;
        }

        // Frames of different kinds never compare equal, and neither do frames of kinds outside 0
        // to 4.
        switch (oa.aghf)
        {
            case 0:
                if (ob == null) return false;
                if (ob.aghf == 0) return true;
                return false;
            case 1:
            {
                string b, a;
                if (ob == null) return false;
                if (ob.aghf == 1)
                {
                    b = ((ovw)ob).dxca;
                    a = ((ovw)oa).dxca;
                    return a == b;
                }
                return false;
            }
            case 2:
            {
                njm obj, oba;
                if (ob == null) return false;
                if (ob.aghf == 2)
                {
                    obj = ((CacheKey2)ob).inner;
                    oba = ((CacheKey2)oa).inner;
                    string ab;
                    string b = ((CacheKey2)ob).name;
                    int ac = ((CacheKey2)ob).index;
                    var bb = ((CacheKey2)ob).source;
                    int bc = ((CacheKey2)oa).index;
                    var xx = ((CacheKey2)oa).source;
                    ab = ((CacheKey2)oa).name;
                    // Kind 2 frames match when their name, index and source value agree and their
                    // inner frames match recursively. Two null inner frames count as equal.
                    if (ab == b && bc == ac && ValueConverter2.cpzi(xx.ctdt(), bb.ctdt()))
                        return NodesEqual(oba, obj);
                    return false;
                }
                return false;
            }
            case 3:
            {
                string objectNumText;
                if (ob == null) return false;
                if (ob.aghf == 3)
                {
                    var objectNameStr = ((rvf)ob).epex;
                    var genNumText = ((rvf)ob).epey;
                    var num = ((rvf)oa).epey;
                    objectNumText = ((rvf)oa).epex;
                    // Kind 3 frames match on both epex and epey.
                    return objectNumText == objectNameStr && num == genNumText;
                }
                return false;
            }
            case 4:
                if (ob == null) return false;
                if (ob.aghf == 4)
                {
                    var xx = ((tej)ob).fasg;
                    return ValueConverter2.cpzi(((tej)oa).fasg.ctdt(), xx.ctdt());
                }
                return false;
        }

        return false;
    }

    public static void AppendNode(TextBuilderWrapper sb, njm ob)
    {
        // ob must not be null, since aghf is read directly. Kinds outside 0 to 4 append nothing.
        switch (ob.aghf)
        {
            case 0:
                sb.Builder.Append(StringTable5.Lookup(-843927755));
                return;
            case 1:
            {
                string v = ((ovw)ob).dxca;
                sb.Builder.Append(StringTable5.Lookup(-843927614));
                sb.Builder.Append(ObjectFormatter.ggpu(v));
                return;
            }
            case 2:
            {
                njm obj = ((CacheKey2)ob).inner;
                string name = ((CacheKey2)ob).name;
                var n = ((CacheKey2)ob).index;
                var bb = ((CacheKey2)ob).source;
                // The inner frame is written first and closed by ')' below. Nested frames
                // therefore print innermost first, each followed by its own name, with one ')' per
                // level.
                if (obj != null)
                {
                    AppendNode(sb, obj);
                    sb.Builder.Append(StringTable5.Lookup(-845040785));
                }

                sb.Builder.Append(ObjectFormatter.ggpu(name));
                sb.Builder.Append(StringTable5.Lookup(-843927596));
                sb.Builder.Append(ObjectFormatter.ggpu(n));
                // The source value is written only when its ctdq flag is set.
                if (bb.ctdq)
                {
                    sb.Builder.Append(StringTable5.Lookup(-843927577));
                    sb.Builder.Append(ObjectFormatter.ggpu(bb.ctdt()));
                }

                if (obj != null)
                {
                    sb.Builder.Append(')');
                }

                return;
            }
            case 3:
            {
                string name = ((rvf)ob).epex;
                // A null epex is replaced by a table string so the frame still prints.
                name = name == null ? StringTable5.Lookup(-844756252) : name;
                sb.Builder.Append(ObjectFormatter.ggpu(name));
                sb.Builder.Append('.');
                var num = ((rvf)ob).epey;
                sb.Builder.Append(ObjectFormatter.ggpu(num));
                return;
            }
            case 4:
            {
                var num = ((tej)ob).fasg;
                sb.Builder.Append(StringTable5.Lookup(-843927576));
                sb.Builder.Append(ObjectFormatter.ggpu(num.ctdt()));
                break;
            }
        }
    }
}
