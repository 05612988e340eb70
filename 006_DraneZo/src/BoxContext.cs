/*
 * Holds a pair of integers that the constructor sets as X and Y. ToString renders them as a
 * looked-up prefix, then X, a looked-up separator, Y and a closing brace.
 */
using System.Text;

internal sealed class BoxContext
{
    public int X;

    public int Y;

    public BoxContext(int start, int end)
    {
        X = start;
        Y = end;
    }

    public int GetX()
    {
        return X;
    }

    public int GetY()
    {
        return Y;
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-843596947));
        stringBuilder.Append(X);
        stringBuilder.Append(StringTable5.Lookup(-843596944)).Append(Y);
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}
