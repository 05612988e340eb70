/*
 * A rule whose Apply ignores the context's contents, always reports an AcceptRule and returns
 * true.
 */
using System;

[Serializable]
internal sealed class MarkerRule : DefaultRule
{
    public override string GetLabel()
    {
        return StringTable2.GetString(937196970);
    }

    public override bool Apply(RenderContext2 context)
    {
        FontSource2.Report(context, new AcceptRule());
        return true;
    }
}
