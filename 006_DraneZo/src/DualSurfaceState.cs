/// <summary>
/// Extends the bounds tracker with two extra Value2 slots, a primary and a secondary surface. Both
/// slots are reachable through the keyed GetItem/SetItem pair or through the direct accessors. Key
/// 4096 selects the primary slot, key 1024 the secondary slot, and every other key falls through to
/// the base tracker. The nested factory creates empty instances and lets an existing instance pass
/// through unchanged when a result is applied.
/// </summary>
internal sealed class DualSurfaceState : BoundsTracker3
{
    private Value2 _dcpRed;
    private Value2 _dcpGreen;

    public override void SetItem(int key, Value2 value, bool keepProperty)
    {
        // Only these two keys are intercepted here; all other keys keep the base class behaviour.
        if (key == 4096)
        {
            this.SetPrimarySurface(value, keepProperty);
        }
        else if (key == 1024)
        {
            this.SetSecondarySurface(value, keepProperty);
        }
        else
        {
            base.SetItem(key, value, keepProperty);
        }
    }

    public override Value2 GetItem(int key)
    {
        if (key == 4096)
        {
            return GetPrimarySurface();
        }
        else if (key == 1024)
        {
            return GetSecondarySurface();
        }
        else
            return base.GetItem(key);
    }

    internal void SetPrimarySurface(Value2 value, bool keepProperty)
    {
        this._dcpRed = value;
    }

    internal void SetSecondarySurface(Value2 value, bool keepProperty)
    {
        this._dcpGreen = value;
    }

    public Value2 GetPrimarySurface()
    {
        return this._dcpRed;
    }

    public Value2 GetSecondarySurface()
    {
        return this._dcpGreen;
    }

    public bool IsSecondary32Bit()
    {
        // Compares the secondary surface's bit depth with 32, so a secondary surface must have
        // been stored before this is called.
        return _dcpGreen.GetBitDepth() == 32;
    }


    public override string ToString()
    {
        // Joins fixed decoded text pieces with the low, high and mid bounds and both surfaces; a
        // slot whose CloneAsObject yields null adds nothing to the string.
        return StringDecoder2.GetString(1579546619)
            + GetLowBound(null).CloneAsObject()?.ToString()
            + StringDecoder2.GetString(1579545750)
            + GetHighBound(null).CloneAsObject()?.ToString()
            + StringDecoder2.GetString(1579545765)
            + GetMidBound(null).CloneAsObject()?.ToString()
            + StringDecoder2.GetString(1579546506)
            + _dcpRed.CloneAsObject()?.ToString()
            + StringDecoder2.GetString(1579546518)
            + _dcpGreen.CloneAsObject()?.ToString()
            + StringDecoder2.GetString(1580709332);
    }

    public override DualSurfaceState AsDualSurfaceState()
    {
        return this;
    }

    public override BoundsTracker3 AsBoundsTracker()
    {
        return this;
    }

    public override object CloneAsObject()
    {
        return this;
    }

    internal class StateFactory : SlotTable2
    {
        public override Value2 ResolveSelf()
        {
            return new DualSurfaceState();
        }

        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase backing)
        {
            // A value that already is a DualSurfaceState is returned as it is; anything else goes
            // through the base conversion.
            if (value is DualSurfaceState)
            {
                return value;
            }
            return base.ApplyResult(value, context, backing);
        }
    }

}
