/*
 * Fills its fields from a token stream. ReadElement loops until a kind 0 token, handing kind 1 to
 * ReadProperties and kind 10000 to a fresh LayoutMetrics. ReadProperties calls bqzm and then reads
 * the title, formula, two anchors and hidden flag by kind.
 */
using Aspose.Cells;

internal sealed class SheetPartReader
{
    internal ParseContext parent;

    internal string title;

    internal string formula;

    internal PayloadMessage4 firstAnchor;

    internal bool isHidden;

    internal PayloadMessage4 secondAnchor;

    internal LayoutMetrics extensionList;

    internal SheetPartReader(ParseContext c, Worksheet e)
    {
    }

    internal void ReadElement(RecordReader4 c)
    {
        while (true)
        {
            ParseToken token = c.bqyr();
            switch (token.Kind)
            {
            case 0:
                return;
            case 1:
                ReadProperties(c);
                continue;
            case 10000:
                // A repeated kind 10000 replaces the earlier list rather than merging into it.
                extensionList = new LayoutMetrics();
                extensionList.MergeFrom(c);
                continue;
            }

            // Other kinds are passed to bqyq with their payload before the next token is read.
            c.bqyq(token.Payload);
        }
    }

    private void ReadProperties(RecordReader4 c)
    {
        c.bqzm();
        while (true)
        {
            ParseToken token = c.bqyr();
            switch (token.Kind)
            {
            case 0:
                return;
            // A repeated kind overwrites its field, so the last value read wins.
            case 1:
                title = c.bqzb();
                continue;
            case 2:
                formula = c.bqzb();
                continue;
            case 3:
                firstAnchor = PayloadMessage4.Read(c);
                continue;
            case 4:
                isHidden = c.bqza();
                continue;
            case 5:
                secondAnchor = PayloadMessage4.Read(c);
                continue;
            }

            c.bqyq(token.Payload);
        }
    }
}
