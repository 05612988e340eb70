/*
 * Collects the text that runs up to a closing byte sequence, counting square-bracket nesting so
 * that the closing match counts only outside nested brackets.
 */
using System.Text;

internal sealed class BracketTextScanner : TextScanner
{
    private string content;

    private StringBuilder buffer;

    private int depth;

    public BracketTextScanner(TextScanner a, byte[] b)
        : base(a, b)
    {
        afvy(isExtract: true);
        afve = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable2.GetString2(-1499663710))
        };
        afvd = new byte[1][]
        {
            Encoding.ASCII.GetBytes(StringTable2.GetString2(-1499660480))
        };
        buffer = new StringBuilder();
    }

    public string GetContent()
    {
        return content;
    }

    public void SetContent(string a)
    {
        content = a;
    }

    public override void Reset()
    {
        content = null;
        buffer = new StringBuilder();
        depth = 0;
        base.Reset();
    }

    /// <summary>
    /// Reports a match at index a only when the closing bytes start there and depth is zero; b is
    /// then a, otherwise -1 with a null result.
    /// </summary>
    protected override byte[] MatchBracket(int a, out int b) 
    {
        b = -1;
        byte[] array = Encoding.ASCII.GetBytes(StringTable2.GetString2(-1499660480));
        if (ByteMatcher.gglw(afvg, a, array) && depth == 0)
        {
            b = a;
            return array;
        }

        return null;
    }

    protected override void AppendChar(int a)
    {
        // Bytes 91 and 93 are ASCII '[' and ']'; every byte is also buffered so Finish can store
        // the text as content.
        if (afvg[a] == 91)
        {
            depth++;
        }
        else if (afvg[a] == 93)
        {
            depth--;
        }

        buffer.Append(Encoding.ASCII.GetString(new byte[1] { afvg[a] }));
        base.AppendChar(a);
    }

    protected override void Finish()
    {
        content = buffer.ToString();
        base.Finish();
    }
}
