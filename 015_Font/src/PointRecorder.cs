/*
 * Collects two jagged arrays of absolute values from a flat sequence of numbers passed to
 * AddValue. The first value after StartRecording gives the number of forward rows. The values that
 * follow fill the current row, and a negative value closes it. Once every forward row is closed,
 * the next value gives the backward row count and those rows fill the same way; any later values
 * are ignored.
 */
using System;

internal sealed class PointRecorder
{
    private bool recording;

    private double[][] forwardPoints;

    private double[][] backwardPoints;

    private int forwardRemaining;

    private int backwardRemaining;

    private int column;

    public PointRecorder()
    {
        this.recording = false;
    }

    public bool IsRecording()
    {
        return this.recording;
    }

    public double[][] GetBackwardPoints()
    {
        return this.backwardPoints;
    }

    public double[][] GetForwardPoints()
    {
        return this.forwardPoints;
    }

    /// <summary>
    /// Clears both arrays so that the next AddValue is read as a row count.
    /// </summary>
    public void StartRecording()
    {
        recording = true;
        forwardPoints = null;
        backwardPoints = null;
    }

    public void StopRecording()
    {
        recording = false;
    }

    /// <summary>
    /// Example: 2, 3, -4, 5, -6 gives forward rows [3, 4] and [5, 6]; then 1, -7 gives one backward
    /// row [7]. A count of 0 makes the next value the backward count. AddValue does not consult the
    /// recording flag.
    /// </summary>
    public void AddValue(double value)
    {
        if (forwardPoints == null)
        {
            forwardRemaining = (int)value;
            forwardPoints = new double[forwardRemaining][];
        }
        else
        {
            if (forwardRemaining > 0)
            {
                // Grows the current row by one; Array.Resize creates the row when it is still
                // null.
                Array.Resize(ref forwardPoints[forwardPoints.Length - forwardRemaining], column + 1);
                forwardPoints[forwardPoints.Length - forwardRemaining][column++] = Math.Abs(value);
                if (value < 0)
                {
                    forwardRemaining--;
                    column = 0;
                }
            }
            else
            {
                if (backwardPoints == null)
                {
                    backwardRemaining = (int)value;
                    backwardPoints = new double[backwardRemaining][];
                }
                else
                {
                    if (backwardRemaining > 0)
                    {
                        Array.Resize(ref backwardPoints[backwardPoints.Length - backwardRemaining], column + 1);
                        backwardPoints[backwardPoints.Length - backwardRemaining][column++] = Math.Abs(value);
                        if (value < 0)
                        {
                            backwardRemaining--;
                            column = 0;
                        }
                    }
                }
            }
        }
    }
}
