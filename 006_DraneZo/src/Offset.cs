/*
 * Holds a point parsed from text and replays it as a move-to on a graphics path. Both coordinates
 * start at a large negative sentinel, and Accept moves only when both exceed it. Parse skips the
 * first two characters, reads two floats split by a decoded separator and always returns 0. Input
 * of two characters or fewer leaves the coordinates unchanged. ToString writes the key, x, a
 * comma, y and a semicolon.
 */
using System.Linq;
using System.Text;

internal sealed class Offset : NumberFormatterBase
{
    float x = -1.0737418E+09F;
    float y = -1.0737418E+09F;
    public override string GetKey() => StringDecoder2.GetString(1581196314);
    public float GetX() => x;
    public void SetX(float value) => this.x = value;
    public float GetY() => y;
    public void SetY(float value) => this.y = value;

    public override int Parse(string s)
    {
        if (s.Length > 2)
        {
            var data = s.Substring(2);
            Tokenizer tokenizer = new Tokenizer(data, StringDecoder2.GetString(1581196675));
            x = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatProvider);
            y = float.Parse(tokenizer.NextToken(), NumberFormatterBase.FormatProvider);
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (x > -1.0737418E+09F && y > -1.0737418E+09F)
        {
            context.GetCurrentPath().MoveTo(x, y, false, true);
        }
    }

    public override string ToString()
    {
        StringBuilder result = new StringBuilder(StringDecoder2.GetString(1581196314));
        result.Append(FormatNumber(x, null));
        result.Append(',');
        result.Append(FormatNumber(y, null));
        result.Append(';');
        return result.ToString();
    }
}
