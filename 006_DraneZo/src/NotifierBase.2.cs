/// <summary>
/// Abstract base whose Notify, Forward and Resolve do no work themselves: each passes this
/// instance, and any argument, to an object from ResourceHost2 under a string key. Resolve casts
/// that call's result to tcs, and subclasses supply Process.
/// </summary>
internal abstract class NotifierBase
{
    internal abstract void Process(ums source, zbk context);

    internal tcs target = null;
    internal ResourceEntry state = default;

    internal void Notify(ResourceEntry entry)
    {
        ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hkty(ResourceHost2.bugc(), "VC3uI.Ount", new object[] { this, entry });
    }

    internal virtual void Forward(tcs value)
    {
        ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hkty(ResourceHost2.bugc(), "as\\em.Ount", new object[] { this, value });
    }

    internal virtual tcs Resolve()
    {
        return (tcs)ResourceHost2.dje_zQAUAKZAE2SRZCPT7ZAJUDPMXDQDG794B797EFS72882SJYK6YBZECVA63XHQ_ejd().hktl(ResourceHost2.bugc(), "\"\"5]P.Ouns", new object[] { this });
    }
}
