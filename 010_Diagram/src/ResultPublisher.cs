/*
 * Turns a parametric curve over the interval start to end into a polyline by adaptive bisection. A
 * point is an array of dimension+1 doubles whose last slot holds the parameter, and
 * processor.Process is called on each point after that slot is set. A stack of evaluated points,
 * history, holds the pending segment ends. The loop halves the segment from high to the stack top
 * until the midpoint, plus a run of further probes toward high, stay under the squared tolerance.
 * It then adds points to buffer and pops the next pending end. The private constructor leaves only
 * the static methods usable.
 */
#pragma warning disable 0169, 1591

using System;

internal sealed class ResultPublisher
{
    private ResultPublisher()
    {
    }

    public static void Approximate(SampleProcessor processor, double start, double end, CurveBuffer buffer)
    {
        if (start > end)
        {
            throw new ArgumentException(StringTable.GetString2(-231421393));
        }

        int iter;
        double[][] history;
        int histIdx = buffer.GetDimension();
        double[] low;
        double vArriveEnd;
        double[] high;
        int i;
        double vMid;
        double aHigh = start;
        vArriveEnd = end;
        history = new double[10][];
        iter = 0;
        high = new double[histIdx + 1];
        high[histIdx] = aHigh;
        processor.Process(high);
        double[] mid;
        double aMid;
        double[][] midVelLow;
        int j;
        double[] delta = new double[histIdx + 1];
        delta[histIdx] = vArriveEnd;
        processor.Process(delta);
        history[iter++] = delta;
        // Holds the extra probes taken between high and the midpoint; its length,
        // processor.GetCount(), is how many probes must pass before a segment is accepted.
        midVelLow = new double[processor.GetCount()][];
        double dist;
        // Values from ProjectPointOntoSegmentN are compared with this square of the tolerance, so
        // a tolerance of 0.1 gives a threshold of 0.01.
        double maxAccelSq = buffer.GetTolerance() * buffer.GetTolerance();
        double[] vel = new double[histIdx + 1];
        while (true)
        {
            vMid = (aHigh + vArriveEnd) / 2;
            low = new double[histIdx + 1];
            low[histIdx] = vMid;
            processor.Process(low);
            dist = GeometryMath2.ProjectPointOntoSegmentN(high, history[iter - 1], low, vel, histIdx);
            // A NaN or infinite result stops the whole approximation with an exception.
            if (double.IsNaN(dist) || double.IsInfinity(dist))
            {
                throw new ArgumentException(StringTable.GetString2(-231421481));
            }

            bool errFlag = false;
            if (dist < maxAccelSq)
            {
                aMid = 0;
                // Each probe halves the gap between aHigh and the last accepted parameter. With
                // aHigh 0 and vMid 0.5, the probes sit at 0.25, then 0.125 and so on; the first
                // probe that reaches the threshold against the line from high to low stops the
                // loop.
                for (i = 0; i < midVelLow.Length; i++)
                {
                    aMid = (aHigh + vMid) / 2;
                    mid = new double[histIdx + 1];
                    midVelLow[i] = mid;
                    mid[histIdx] = aMid;
                    processor.Process(mid);
                    if (GeometryMath2.ProjectPointOntoSegmentN(high, low, mid, vel, histIdx) >= maxAccelSq)
                    {
                        break;
                    }

                    vMid = aMid;
                }

                // All probes passing means the segment is flat enough; errFlag marks that
                // acceptance.
                if (i == midVelLow.Length)
                {
                    errFlag = true;
                }
                else
                {
                    // A failing probe pushes the midpoint and every probe up to and including the
                    // failing one, so the next pass refines toward the failing parameter aMid.
                    history = EnsureCapacity(history, iter);
                    history[iter++] = low;
                    for (j = 0; j <= i; j++)
                    {
                        history = EnsureCapacity(history, iter);
                        history[iter++] = midVelLow[j];
                    }

                    vArriveEnd = aMid;
                }
            }

            if (errFlag)
            {
                buffer.AddLine(high);
                buffer.AddLine(low);

                // After high and low are added, the popped pending end becomes the new start. An
                // empty stack means the end parameter has been reached, and that final point is
                // added after the loop.
                high = history[--iter];
                if (iter == 0)
                {
                    break;
                }

                low = history[iter - 1];
                aHigh = vArriveEnd;
                vArriveEnd = low[histIdx];
            }
            else if (vArriveEnd > vMid)
            {
                history = EnsureCapacity(history, iter);
                history[iter++] = low;
                vArriveEnd = vMid;
            }
        }

        buffer.AddLine(high);
    }

    /// <summary>
    /// Doubles the stack when count reaches its length, copying the first count entries: 10 slots
    /// grow to 20, then 40.
    /// </summary>
    private static double[][] EnsureCapacity(double[][] subdivs, int count)
    {
        if (count == subdivs.Length)
        {
            double[][] newSubdivs = new double[2 * count][];
            for (int i = 0; i < count; i++)
            {
                newSubdivs[i] = subdivs[i];
            }

            return newSubdivs;
        }

        return subdivs;
    }
}
