/*
 * Exposes gkm objects through the mhe base, adding members taken from each object's bwbs
 * dictionary at binding time. Besides two read-write members and one read-only member, every
 * dictionary key becomes a read-write member. InvokeMember reads or writes those entries by
 * prefixed name.
 */
using System;
using System.Collections.Generic;

internal sealed partial class mvs : mhe
{
    static mvs()
    {
        mvs.ddnd = typeof(gkm);
    }

    public override void RegisterDefaults()
    {
        this.duun(kgl.cqek(-2018494946), jp.ReadWrite);
        this.duun(kgl.cqek(-2017931375), jp.ReadWrite);
        this.duun(kgl.cqek(-2019258637), jp.Read);
    }

    public override Type GetTargetType() => mvs.ddnd;

    protected override void ApplyBindings(sbi target)
    {
        base.ApplyBindings(target);
        gkm anontation = target.__n8b37574e222aa689cc9a221b() as gkm;
        // bwbu/bwbv act as a once-only guard: the flag is set after the keys are registered, so
        // later ApplyBindings calls on the same object skip this. An object without a dictionary
        // registers nothing extra.
        if (anontation != null && anontation.bwbs() != null && !anontation.bwbu())
        {
            foreach (KeyValuePair<string, uix> keyValuePair in anontation.bwbs())
                this.duun(keyValuePair.Key, jp.ReadWrite);
            anontation.bwbv(true);
        }
    }

    protected override sbi InvokeMember(string name, sbi target, sbi[] arg)
    {
        gkm drawingTextAnnotation = (gkm)target.__n8b37574e222aa689cc9a221b();
        if (name == kgl.cqek(-2019258656))
        {
            ghz value = drawingTextAnnotation.dhit().efzr();
            return this.dgxx(value, value.GetType());
        }
        if (drawingTextAnnotation.bwbs() != null)
        {
            if (name.StartsWith(kgl.cqek(-2017661771)))
            {
                // The first four characters are treated as the prefix and the rest as the
                // dictionary key; a key that is not found falls through to the base call.
                string key = name.Substring(4);
                uix drawingElement;
                if (drawingTextAnnotation.bwbs().TryGetValue(key, out drawingElement))
                    return this.dgxx(drawingElement, drawingElement.GetType());
            }
            else if (name.StartsWith(kgl.cqek(-2017959375)))
            {
                string key = name.Substring(4);
                uix drawingElement;
                if (drawingTextAnnotation.bwbs().TryGetValue(key, out drawingElement))
                    drawingElement.evfs = arg[0].ToString();
            }
        }
        return base.InvokeMember(name, target, arg);
    }

    protected override Type GetBaseType() => dbo.ayly;
}
