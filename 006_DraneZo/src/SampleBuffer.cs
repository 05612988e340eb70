/*
 * Builds two jagged arrays of doubles from values passed one at a time to AddValue. For each
 * array, the first value gives the row count, truncated to int. The values after it fill the rows
 * in order as absolute values, and a negative value ends its row. Finish marks the buffer closed
 * and drops both arrays, while Reopen only clears the flag.
 */
using System;

internal sealed class SampleBuffer
{
    private bool closed;
    private double[][] rowsA;
    private double[][] rowsB;
    private int remainingA;
    private int remainingB;
    private int column;
    public SampleBuffer()
    {
        closed = false;
    }
    public bool IsClosed()
    {
        return closed;
    }
    public double[][] GetRowsB()
    {
        return rowsB;
    }
    public double[][] GetRowsA()
    {
        return rowsA;
    }
    public void Finish()
    {
        closed = true;
        rowsA = null;
        rowsB = null;
    }
    public void Reopen()
    {
        closed = false;
    }
    /// <summary>
    /// Example: the values 2, 1, -3, 4, 5, -6 give rowsA [[1,3],[4,5,6]]. The next value sizes
    /// rowsB. A count of 0 leaves that array empty, and values arriving after rowsB is full are
    /// ignored.
    /// </summary>
    public void AddValue(double value)
    {
        double b = value;
        if (rowsA == null)
        {
            remainingA = (int)b;
            rowsA = new double[remainingA][];
            return;
        }
        if (remainingA > 0)
        {
            // Array.Resize creates the row on its first value and grows it by one element on each
            // later value.
            Array.Resize(ref rowsA[rowsA.Length - remainingA], column + 1);
            rowsA[rowsA.Length - remainingA][column++] = Math.Abs(b);
            if (b < 0d)
            {
                remainingA--;
                column = 0;
                return;
            }
        }
        else
        {
            if (rowsB == null)
            {
                remainingB = (int)b;
                rowsB = new double[remainingB][];
                return;
            }
            if (remainingB > 0)
            {
                Array.Resize(ref rowsB[rowsB.Length - remainingB], column + 1);
                rowsB[rowsB.Length - remainingB][column++] = Math.Abs(b);
                if (b < 0d)
                {
                    remainingB--;
                    column = 0;
                }
            }
        }
    }
}
