/*
 * Holds two corner points as four doubles, and Parse builds one from a space-separated string.
 */
using System;

internal sealed class BoundingBox6
{
    internal double GetX1()
    {
        return this.x1;
    }
    internal void SetX1(double value)
    {
        this.x1 = value;
    }
    internal double GetY1()
    {
        return this.y1;
    }
    internal void SetY1(double value)
    {
        this.y1 = value;
    }
    internal double GetX2()
    {
        return this.x2;
    }
    internal void SetX2(double value)
    {
        this.x2 = value;
    }
    internal double GetY2()
    {
        return this.y2;
    }
    internal void SetY2(double value)
    {
        this.y2 = value;
    }
    internal static BoundingBox6 Parse(string text)
    {
        // Null or empty text yields null rather than a box.
        bool flag = string.IsNullOrEmpty(text);
        BoundingBox6 result;
        if (flag)
        {
            result = null;
        }
        else
        {
            // Splits on single spaces without dropping empty entries, so the first four tokens map
            // in order to X1, Y1, X2, Y2. For "1 2 3 4", each token goes through ChildParser.cemo
            // into its slot. Fewer than four tokens throws IndexOutOfRangeException, and tokens
            // past the fourth are ignored.
            string[] array = text.Split(new char[]
            {
                ' '
            });
            double num = ChildParser.cemo(array[0]);
            double num2 = ChildParser.cemo(array[1]);
            double num3 = ChildParser.cemo(array[2]);
            double num4 = ChildParser.cemo(array[3]);
            BoundingBox6 box = new BoundingBox6();
            box.SetX1(num);
            box.SetY1(num2);
            box.SetX2(num3);
            box.SetY2(num4);
            result = box;
        }
        return result;
    }


    private double x1;


    private double y1;


    private double x2;


    private double y2;
}
