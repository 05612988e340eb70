/// <summary>
/// Reports a fixed weight, a label derived from its size, and never reports itself enabled. Covers
/// returns true when the first index source gives a non-negative AdjustCount for the index, or
/// failing that the second gives a non-negative ValueBetween(idx, 0); a null source is skipped.
/// </summary>
abstract class AbstractSymbol : Descriptor4, IFlagSet
{
    public override int GetWeight() { return Registry.KindFive; }

    public override string GetLabel() { return QueryRouter.KindName(GetSize()); }

    public override bool IsEnabled() { return false; }

    public bool Covers(int idx)
    {
        ICounter3 indices = this.GetQhbSource();

        if (indices != null && indices.AdjustCount(idx) >= 0)
            return true;

        IIntOperations indices16 = this.GetAapoSource();

        if (indices16 != null && indices16.ValueBetween(idx, 0) >= 0)
            return true;

        return false;
    }
}
