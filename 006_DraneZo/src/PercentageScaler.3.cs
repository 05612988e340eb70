/// <exclude/>
internal sealed class PercentageScaler : hqi
{
    /// <exclude/>
    protected override crn ComputeScaled(gzi context, double percent)
    {
        // A percent of 50 becomes 0.5 and halves the value read from the context.
        double fraction = percent / 100.0;
        double scaled = fraction * context.bwva().bxzg().awfy(nwe.dkpz);
        return lfv.cvfd((double)scaled);
    }
}
