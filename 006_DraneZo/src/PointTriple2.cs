/*
 * Holds three PointF values with plain get and set accessors. FromSource builds an instance by
 * reading three points from a BinaryDataReader2, passing each one through eiie before storing it.
 */
using System.Drawing;

sealed class PointTriple2 : NameBase3
{
    private PointF first;
    
    private PointF second;
    
    private PointF third;

    public PointF GetFirst()
    {
        return first;
    }

    public void SetFirst(PointF value)
    {
        first = value;
    }

    public PointF GetSecond()
    {
        return second;
    }

    public void SetSecond(PointF value)
    {
        second = value;
    }

    public PointF GetThird()
    {
        return third;
    }

    public void SetThird(PointF value)
    {
        third = value;
    }

    public static PointTriple2 FromSource(BinaryDataReader2 source)
    {
        PointTriple2 result = new PointTriple2();
        // The points are assigned in the order they are read, so the reader's first point becomes
        // first and its third point becomes third.
        result.SetFirst(source.ReadPoint().eiie());
        result.SetSecond(source.ReadPoint().eiie());
        result.SetThird(source.ReadPoint().eiie());
        return result;
    }
}
