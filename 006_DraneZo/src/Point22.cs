/*
 * Holds a mutable pair of integer coordinates, readable through the public fields or the getters,
 * and formats them as text for display.
 */
using System.Text;

/// <summary>
/// A pair of integer coordinates.
/// </summary>
internal sealed class Point22
{
    public int X;

    public int Y;

    public Point22(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }

    public int GetX()
    {
        return this.X;
    }

    public int GetY()
    {
        return this.Y;
    }

    public override string ToString()
    {
        // The text is the decoded opening string, then X, a decoded separator, then Y, and finally
        // a closing brace.
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1579568978));
        builder.Append(this.X);
        builder.Append(StringDecoder2.GetString(1579568993)).Append(this.Y);
        builder.Append('}');
        return builder.ToString();
    }
}
