/// <summary>
/// Keeps the owner and an AreaDefaults and ElementRenderer built from the context, and its getters
/// cast them back. bpif is 5 × dpi / 72 rounded half up, using 96 dpi when Mode() is null; at 96
/// dpi, 6.67 rounds to 7.
/// </summary>
internal sealed class RenderContext3 : EffectStyle
{
    internal RenderContext3(ChartContext2 context, object owner)
    {
        this.bpii = owner;
        float dpi;
        if (context.Mode() == null)
        {
            dpi = 96f;
        }
        else
        {
            dpi = context.Mode().zlk();
        }
        this.bpif = (int)(5f * dpi / 72f + 0.5f);
        this.bpid = new AreaDefaults(context);
        this.bpie = new ElementRenderer((ChartElement)context);
    }
    internal AreaDefaults GetLayout()
    {
        return (AreaDefaults)this.bpid;
    }
    internal ElementRenderer GetStyleCache()
    {
        return (ElementRenderer)this.bpie;
    }
}
