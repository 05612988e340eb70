/// <summary>
/// Cost values come from the host's current scope. The inverse scale is computed once and then
/// cached.
/// </summary>
internal sealed class CostProviderImpl : CostProviderBase
{
    private DocumentHost host;
    private uint inverseScale;
    private object syncRoot = new object();

    internal CostProviderImpl(DocumentHost host)
    {
        this.host = host;
    }

    public override double GetLowerBound()
    {
        return GetCostTable().dina();
    }

    public override double GetUpperBound()
    {
        return GetCostTable().dimw();
    }

    public override NodeValue2 GetCostTable()
    {
        return host.exai().ezup().gcao();
    }

    public override ITransformer GetPrimaryValue()
    {
        if (host.exai().ezup().gcaj() == null)
        {
            return DefaultValues.egpc;
        }
        // A null gcaj() falls back to DefaultValues.egpc, so callers never get null from this
        // path.
        return host.exai().ezup().gcaj();
    }

    /// <summary>
    /// An IndexKey supplies its index directly. Any other key is cast to NameKey and looked up by
    /// name.
    /// </summary>
    public ITransformer ResolveValue(LookupKey key)
    {
        int index;
        if (key is IndexKey)
        {
            index = (int)((IndexKey)key).arrt();
        }
        else
        {
            index = host.exap(((NameKey)key).etfa());
        }
        ScopeContext2 scope = host.exai();
        if (host.exai().eiml() != null)
        {
            if (host.exai().eiml().Length != 0)
            {
                byte slot = host.exai().eilz().fkmc(index);
                // If the slot is out of range, the host's own scope is kept instead of throwing.
                if (slot < host.exai().eiml().Length)
                {
                    scope = host.exai().eiml()[slot];
                }
            }
        }
        // A different scope's value is combined with the host's value only when both define
        // gcal().
        if (scope != host.exai() && scope.ezup().gcal() != null)
        {
            if (host.exai().ezup().gcal() != null)
            {
                return scope.ezup().gcaj().agki(host.exai().ezup().gcaj());
            }
            return scope.ezup().gcaj();
        }
        return host.exai().ezup().gcaj();
    }

    /// <summary>
    /// Zero means the value has not been computed yet. The second check inside the lock makes sure
    /// only one thread stores it. Example: agjs() returning 0.25 caches 4.
    /// </summary>
    public override uint GetInverseScale()
    {
        if (inverseScale == 0u)
        {
            lock (syncRoot)
            {
                if (inverseScale == 0u)
                {
                    // The cast truncates toward zero, so 0.3 gives 3 (from 3.33).
                    inverseScale = (uint)(1d / GetPrimaryValue().agjs());
                }
            }
        }
        return inverseScale;
    }

    public override double GetFallbackScore(LookupKey key)
    {
        double score = base.GetFallbackScore(key);
        // Only a zero base score falls back to the metric. A non-zero score is returned unchanged.
        if (score == 0d)
        {
            Metric metric = host.__n87d658f112a50a0190a58798(key);
            if (metric != null)
            {
                return metric.ecps();
            }
        }
        return score;
    }

    /// <summary>
    /// Widths are in units per 1000 of size. Example: widths 250+250 at size 12 give 500*12/1000 =
    /// 6. Characters with no metric add nothing.
    /// </summary>
    public override double __nb18cdfe0a3ec6beb196d5b6e(string text, double size)
    {
        double total = 0d;
        for (int i = 0; i < text.Length; i++)
        {
            LookupKey key = host.__n7c0494af6416a0467ce64c4d().__nf41cf47f285df2f709b474e1(text[i]);
            Metric metric = host.__n87d658f112a50a0190a58798(key);
            if (metric != null)
            {
                total += metric.ecps();
            }
        }
        return total * size / 1000d;
    }

    /// <summary>
    /// An IndexKey hashes by its index, so different IndexKey objects with the same index land in
    /// the same bucket.
    /// </summary>
    internal override int ComputeKeyHash(LookupKey key)
    {
        IndexKey indexKey = key as IndexKey;
        if (indexKey != null)
        {
            return indexKey.arrt().GetHashCode();
        }
        return key.GetHashCode();
    }
}
