/*
 * Produces its label only a limited number of times. The constructor reads the limit from one
 * argument; BuildLabel counts each label it returns and returns null once the count reaches the
 * limit; Reset starts the count again. When another argument is present, that argument becomes the
 * label and the instance registers itself with the document.
 */
using System;

internal sealed class AttemptLimiter : LabelBase
{
    private int maxUses;

    private int useCount;

    public AttemptLimiter(ReportElement document, StringTable10 page, string format) : base(document, page, format)
    {
        if (Arguments[StringDecoder2.GetString(1580716958)] != null)
        {
            var format1 = Arguments[StringDecoder2.GetString(1580716958)] as string;

            label = format1;
            ((RuleHost)(object)document).Register(this);
        }

        var val = Arguments[StringDecoder2.GetString(1580692811)] as string;

        if (string.Equals(val, StringDecoder2.GetString(1580692817)))
        {
            // A limit of -1 means unlimited: BuildLabel then neither checks nor increments
            // useCount.
            maxUses = -1;
            return;
        }

        try
        {
            // A negative number is clamped to 0. Non-numeric text is caught and leaves maxUses at
            // its default 0. Either way, BuildLabel returns null from its first call.
            maxUses = Convert.ToInt32(val);
            if (maxUses < 0)
            {
                maxUses = 0;
            }
        }
        catch (Exception)
        {
            // ignore
        }
    }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580690066);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 page)
    {
        Painter = page;
    }

    public override string BuildLabel(bool isHtml, bool inDocArea, bool isWatermarkArtifact)
    {
        if (maxUses != -1)
        {
            // With maxUses 2, the first two calls return the label and every later call returns
            // null until Reset.
            if (useCount >= maxUses)
            {
                return null;
            }

            useCount++;
        }

        return GetLabel();
    }

    public override void Reset()
    {
        useCount = 0;
    }
}
