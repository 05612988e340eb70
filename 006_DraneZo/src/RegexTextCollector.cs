/*
 * Collects the bytes a base ByteMatcher scan advances over as ASCII text, and stops a match at any
 * delimiter byte. "%%EOF" is configured as the only start sequence, and the collected text is
 * published when the base notifies its observer.
 */
using System.Text;
using System.Text.RegularExpressions;

internal sealed class RegexTextCollector : ByteMatcher
{
    private string text;

    private StringBuilder builder;

    /// <summary>
    /// Matches one of / % [ ] ( ) &lt; &gt; { }, compiled once and shared by all instances.
    /// </summary>
    private static Regex delimiterPattern = new Regex("/|%|\\[|\\]|\\(|\\)|<|>|\\{|\\}", RegexOptions.Compiled);

    public RegexTextCollector(ByteMatcher owner, byte[] bytes)
        : base(owner, bytes)
    {
        aoid = new byte[0][];
        startSequences = new byte[1][] { Encoding.ASCII.GetBytes("%%EOF") };
        builder = new StringBuilder();
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    /// <inheritdoc />
    public override void ResetState()
    {
        text = null;
        // A fresh builder keeps characters from the previous scan out of the next text.
        builder = new StringBuilder();
        base.ResetState();
    }

    /// <inheritdoc />
    protected override bool TryMatchEnd(int position, out byte[] match, out int end)
    {
        // Bytes above 127 decode to '?' under ASCII and so never count as delimiters. A delimiter
        // ends the match at its own position with an empty match.
        if (delimiterPattern.IsMatch(Encoding.ASCII.GetString(new byte[1] { input[position] })))
        {
            end = position;
            match = new byte[0];
            return true;
        }
        return base.TryMatchEnd(position, out match, out end);
    }

    /// <inheritdoc />
    protected override void AdvanceIndex(int position)
    {
        builder.Append(Encoding.ASCII.GetString(new byte[1] { input[position] }));
        base.AdvanceIndex(position);
    }

    /// <inheritdoc />
    protected override void NotifyObserver()
    {
        text = builder.ToString();
        base.NotifyObserver();
    }
}
