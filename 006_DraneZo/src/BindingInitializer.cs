using System.Runtime.CompilerServices;

internal sealed class BindingInitializer : FlagSettingRule
{
    protected override void EnsureChildren()
    {
        StyleState3 currentKs;
        // The array holds one slot per source item, in the same order.
        this.children = new ITokenReader[this.dxex.gmri().Count];
        for(int index = 0; index < this.dxex.gmri().Count; ++index)
        {
            currentKs = this.dxex.gmri()[index] as StyleState3;
            // Every item must be a StyleState3. The first one that is not aborts the build,
            // leaving later slots unfilled.
            if(currentKs == null)
                throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), (object)this.dxex.gmrf()));
            this.children[index] = (ITokenReader)new LineBreakResolver(currentKs, this.dxex);
        }
    }
}
