/*
 * Gathers LengthValue snapshots across scale changes. The first ApplyScale only starts collecting.
 * Each later call stores the current position, scale and code, resets the defaults, then applies
 * the new scale.
 */
using System.Collections.Generic;

internal sealed class ItemCollector : ScaledCodeBase<List<LengthValue>>
{
    private bool collecting;

    private readonly List<LengthValue> items = new List<LengthValue>();

    public ItemCollector(DocumentSession2 session)
        : base(session)
    {
    }

    public override void ApplyScale(float value)
    {
        if (collecting)
        {
            items.Add(new LengthValue(GetPosition(), GetScale(), GetCode()));
            ResetDefaults();
        }
        else
        {
            collecting = true;
        }

        base.ApplyScale(value);
    }

    /// <summary>
    /// Each call appends the pending snapshot, so calling ApplyScale twice and then GetValue once
    /// gives two items.
    /// </summary>
    public override List<LengthValue> GetValue()
    {
        if (collecting)
        {
            items.Add(new LengthValue(GetPosition(), GetScale(), GetCode()));
        }

        return items;
    }
}
