/// <summary>
/// The tess Input Stream Base.
/// </summary>
internal sealed class PositionTracker : api
{
    public override string GetTypeName()
    {
        return StringTable2.ezih(936683674);
    }

    public override int GetOffset()
    {
        // With no alwv the stored alwz is returned as is. Otherwise alwz is subtracted from alwv's
        // position.
        if (alwv != null)
        {
            int pos = alwv.habx();
            return pos - alwz;
        }
        else
        {
            return alwz;
        }
    }

    public override void SetOffset(int value)
    {
        if (alwv != null)
        {
            // Adds alwz: alwz=4, value=10 gives 14. Without alwv the call does nothing.
            alwv.__n40b7c8a96f192a442276da13(value + alwz);
        }
    }

    public override void __n0ab1e5c072eee37d7e72fcea()
    {
        dekk(this);
    }

    public override void SetOwner(IPlacement value)
    {
        dekg = value;
    }
}
