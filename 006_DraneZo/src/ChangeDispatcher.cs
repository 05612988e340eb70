/*
 * Chooses a label and runs every collected item against a render context. Dispatch takes the label
 * from the source when one is given, otherwise from a string matched against another member's
 * value. It passes the label to the context when that context is a haf, prepares the context,
 * calls each item, and ends with one final call.
 */
using System;
using DraneZo;

internal sealed class ChangeDispatcher : osq
{
    public override string GetDisplayName()
    {
        return StringTable.gsek(-702294729);
    }

    public override void Release()
    {
        gpog(this);
    }

    public override void SetOwner(RenderContext context)
    {
        gpoc = context;
    }

    public override int Dispatch(RenderContext context, nsq source)
    {
        haf target = null;
        // Count is read once, before the label and context calls, so entries added later in this
        // call are not visited.
        int count = bpjy.Count;
        // Default label, kept when the source is null and no branch below matches.
        string label = StringTable.gsek(-702313944);
        haf candidate = (object)context as haf;
        if (candidate != null)
            target = candidate;
        if (source != null)
        {
            label = source.__nbce85a474ef11bb082886ef1();
        }
        else if (string.Equals(__n73e0111404978ea9ed2dd531(), StringTable.gsek(-702357311)))
        {
            label = StringTable.gsek(-702338080);
        }
        else if (string.Equals(__n73e0111404978ea9ed2dd531(), StringTable.gsek(-702357335)))
        {
            label = StringTable.gsek(-702294333);
        }
        else if (string.Equals(__n73e0111404978ea9ed2dd531(), StringTable.gsek(-702318449)))
        {
            label = StringTable.gsek(-702292096);
        }
        else if (string.Equals(__n73e0111404978ea9ed2dd531(), StringTable.gsek(-702318442)))
        {
            label = StringTable.gsek(-702344360);
        }
        // Only haf contexts receive the label; other contexts still run the item loop.
        if (target != null)
        {
            target.__n62d6390f19acbfeba98686e7(label);
        }
        context.__n72e44c1b44ba35eb59efb9c6(0);
        __n6e59c513fbbc5fb56f80ae04(context.__n67fe7a1286c003e733683d21());
        for (int i = 0; i < count; i++)
        {
            ((ContentBase2)bpjy[i]).__n3c93aeaa15ac74dc9e7a67f8(context);
        }
        __n31e6789083128065f2191593();

        // Every path that reaches here returns 1.
        return 1;
    }

    public void SetCaption(string caption)
    {
        if (caption != null)
        {
            // The call's result is discarded, and a null caption skips it but is still stored.
            RegexHelper.gcnt(caption);
        }
        dxth = caption;
    }
}
