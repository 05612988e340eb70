/*
 * Parses a space-separated size spec into one Result or two spans, each formatted with the same
 * looked-up format string.
 */
using System;

internal sealed class SizeSpecParser : ResourceBase
{
    private string firstSpan = string.Empty, secondSpan = string.Empty;

    public SizeSpecParser(string preAction, ActionBase3 imp)
    {
        Input = preAction;
        Implementor = imp;
        IsReady = true;
        EmptyText = StringTable5.Lookup(-844755877);
    }

    public override void ApplyContext(ActionBase3 implementor)
    {
    }

    public override void ParseValue()
    {
        Result = EmptyText;
        firstSpan = EmptyText;
        secondSpan = EmptyText;

        // One specific input value is replaced by an attribute read from the implementor's parent.
        // Input is overwritten, so later calls parse the attribute text.
        if (Input.Equals(StringTable5.Lookup(-844740205)))
        {
            Input = DocumentLoader2.GetAttributeText(Implementor.Parent, StringTable5.Lookup(-844700325));
        }

        string[] tableColSpans = Input.Split(' ');
        // Two parts fill both spans and leave Result empty, while one part fills only Result.
        // Three or more parts, including those from doubled spaces, leave all three empty.
        if (tableColSpans.Length == 2)
        {
            firstSpan = Convert.ToString(Formatter.Format(StringTable5.Lookup(-844700325), tableColSpans[0]));
            secondSpan = Convert.ToString(Formatter.Format(StringTable5.Lookup(-844700325), tableColSpans[1]));
        }
        else if (tableColSpans.Length == 1)
        {
            Result = Convert.ToString(Formatter.Format(StringTable5.Lookup(-844700325), tableColSpans[0]));
        }
    }
}
