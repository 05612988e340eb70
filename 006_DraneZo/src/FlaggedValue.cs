/*
 * Pairs a Value2 with a Mode5 bit set that stores three booleans (primary, secondary, tertiary),
 * each as a value bit plus a "present" bit: 1/2, 4/8 and 16/32. Bit 256 sends reads and writes
 * through the virtual ComputeValue and OnValueAssigned hooks instead of the Value field alone. Bit
 * 1024 makes NeedsResolution report false. BuildDictionary reads these bits and values to fill an
 * ArgumentNode's attributes. Empty is a shared sentinel that callers compare by reference, and
 * NumericValue keeps shared instances for small numbers.
 */
using System;
using System.Runtime.CompilerServices;

#nullable disable

internal class FlaggedValue
{
    public static readonly FlaggedValue Empty = new FlaggedValue.SentinelValue();
    internal Mode5 Flags;
    internal Value2 Value;

    protected FlaggedValue(Mode5 flags)
    {
        // Bit 1024 is always cleared here, so passing 1024|256 leaves only 256. The public
        // two-argument constructor chains here, so it can't set 1024 either.
        this.Flags = flags & ~(Mode5) 1024;
    }

    public FlaggedValue(Value2 defaultValue, Mode5 flags)
        : this(flags)
    {
        // When bit 256 is set, the hook sees the default before the field stores it.
        if ((this.Flags & (Mode5) 256) != 0)
            this.OnValueAssigned(defaultValue);
        this.Value = defaultValue;
    }

    /// <summary>
    /// This constructor does not chain to the flags constructor, so Flags starts at zero. Each
    /// non-null argument sets its value bit and its present bit, and a null argument leaves both
    /// clear. notIndex maps to secondary, notValue to primary and notRef to tertiary.
    /// </summary>
    public FlaggedValue(Value2 defaultValue, bool? notIndex, bool? notValue, bool? notRef)
    {
        if ((this.Flags & (Mode5) 256) != 0)
            this.OnValueAssigned(defaultValue);
        this.Value = defaultValue;
        bool? nullable1 = notIndex;
        if (nullable1.HasValue)
        {
            this.SetSecondaryFlag(nullable1.Value);
            this.SetHasSecondaryFlag(true);
        }
        nullable1 = notValue;
        if (nullable1.HasValue)
        {
            this.SetPrimaryFlag(nullable1.Value);
            this.SetHasPrimaryFlag(true);
        }
        nullable1 = notRef;
        if (!nullable1.HasValue)
            return;
        this.SetTertiaryFlag(nullable1.Value);
        this.SetHasTertiaryFlag(true);
    }

    /// <summary>
    /// The value is copied as resolved, so a source with bit 256 gives its computed value. This
    /// instance starts with zero Flags, so SetValue stores it directly. Each Set*Flag call also
    /// turns the present bit on, so the SetHas* call that follows clears it again when the source
    /// had none.
    /// </summary>
    public FlaggedValue(FlaggedValue copyFrom)
    {
        this.SetValue(copyFrom.ResolveValue());
        this.SetPrimaryFlag(copyFrom.GetPrimaryFlag());
        this.SetHasPrimaryFlag(copyFrom.HasPrimaryFlags());
        this.SetTertiaryFlag(copyFrom.GetTertiaryFlag());
        this.SetHasTertiaryFlag(copyFrom.HasTertiaryFlags());
        this.SetSecondaryFlag(copyFrom.GetSecondaryFlag());
        this.SetHasSecondaryFlag(copyFrom.HasSecondaryFlags());
    }

    internal virtual Value2 GetPrimaryValue() => null;

    internal virtual Value2 GetSecondaryValue() => null;

    internal bool GetPrimaryFlag() => (this.Flags & (Mode5) 1) != 0;

    /// <summary>
    /// Marks the flag present before writing the value bit. For example, SetPrimaryFlag(false) on
    /// zero Flags leaves 2, so the flag reads false but counts as set.
    /// </summary>
    internal void SetPrimaryFlag(bool value)
    {
        this.Flags |= (Mode5) 2;
        if (value)
            this.Flags |= (Mode5) 1;
        else
            this.Flags &= ~(Mode5) 1;
    }

    /// <summary>
    /// Returns true when either bit is set, so a true value counts as present even without bit 2.
    /// </summary>
    internal bool HasPrimaryFlags() => (this.Flags & (Mode5) 3) != 0;

    private void SetHasPrimaryFlag(bool value)
    {
        if (value)
            this.Flags |= (Mode5) 2;
        else
            this.Flags &= ~(Mode5) 2;
    }

    internal bool GetSecondaryFlag() => (this.Flags & (Mode5) 4) != 0;

    /// <summary>
    /// Uses the same scheme as primary, with 4 as the value bit and 8 as the present bit.
    /// </summary>
    internal void SetSecondaryFlag(bool value)
    {
        this.Flags |= (Mode5) 8;
        if (value)
            this.Flags |= (Mode5) 4;
        else
            this.Flags &= ~(Mode5) 4;
    }

    internal bool HasSecondaryFlags() => (this.Flags & (Mode5) 12) != 0;

    private void SetHasSecondaryFlag(bool value)
    {
        if (value)
            this.Flags |= (Mode5) 8;
        else
            this.Flags &= ~(Mode5) 8;
    }

    internal bool GetTertiaryFlag() => (this.Flags & (Mode5) 16) != 0;

    /// <summary>
    /// Uses the same scheme again, with 16 as the value bit and 32 as the present bit.
    /// </summary>
    internal void SetTertiaryFlag(bool value)
    {
        this.Flags |= (Mode5) 32;
        if (value)
            this.Flags |= (Mode5) 16;
        else
            this.Flags &= ~(Mode5) 16;
    }

    internal bool HasTertiaryFlags() => (this.Flags & (Mode5) 48) != 0;

    private void SetHasTertiaryFlag(bool value)
    {
        if (value)
            this.Flags |= (Mode5) 32;
        else
            this.Flags &= ~(Mode5) 32;
    }

    internal Value2 ResolveValue()
    {
        if ((this.Flags & (Mode5) 256) == 0)
            return this.Value;
        return this.ComputeValue();
    }

    /// <summary>
    /// With bit 256 the hook gets the value first, but the field is still overwritten afterwards.
    /// </summary>
    internal void SetValue(Value2 value)
    {
        if ((this.Flags & (Mode5) 256) != 0)
            this.OnValueAssigned(value);
        this.Value = value;
    }

    protected internal virtual Value2 ComputeValue() => null;

    protected internal virtual void OnValueAssigned(Value2 value)
    {
        Diagnostics2.dxgg(null);
    }

    internal Mode5 GetFlags() => this.Flags;

    /// <summary>
    /// Empty yields Value2.dhbw instead of a node. A holder that needs resolution contributes its
    /// resolved value, plus its secondary flag whenever any flag bit is set. Any other holder
    /// contributes its primary and secondary values, with dhbw standing in for null. Each entry
    /// uses flags 21 (1+4+16), which by the bit scheme above means all three value bits are true
    /// and no present bit is set.
    /// </summary>
    public static Value2 BuildDictionary(ExecutionContext context, FlaggedValue builder, bool objectKeys)
    {
        if (builder == FlaggedValue.Empty)
            return Value2.dhbw;
        ArgumentNode node = context.alej().agqi().emik().gqlw(PropertyKeys.fffd);
        AttributeList2 attributes = new AttributeList2(4, false);
        if (builder.NeedsResolution())
        {
            attributes[(AttributeName2) StringTable5.Lookup(-844755475)] = new FlaggedValue(builder.ResolveValue() ?? Value2.dhbw, (Mode5) 21);
            if (builder.Flags != 0 || builder.HasSecondaryFlags())
                attributes[(AttributeName2) StringTable5.Lookup(-844384810)] = new FlaggedValue((Value2) builder.GetSecondaryFlag(), (Mode5) 21);
        }
        else
        {
            attributes[(AttributeName2) StringTable5.Lookup(-844875814)] = new FlaggedValue(builder.GetPrimaryValue() ?? Value2.dhbw, (Mode5) 21);
            attributes[(AttributeName2) StringTable5.Lookup(-845007707)] = new FlaggedValue(builder.GetSecondaryValue() ?? Value2.dhbw, (Mode5) 21);
        }
        // With objectKeys false the primary and tertiary flags are always written, even as false.
        // With objectKeys true a flag is written only when it has a bit set.
        if (!objectKeys || builder.HasPrimaryFlags())
            attributes[(AttributeName2) StringTable5.Lookup(-844384675)] = new FlaggedValue((Value2) builder.GetPrimaryFlag(), (Mode5) 21);
        if (!objectKeys || builder.HasTertiaryFlags())
            attributes[(AttributeName2) StringTable5.Lookup(-844384660)] = new FlaggedValue((Value2) builder.GetTertiaryFlag(), (Mode5) 21);
        node.boci(attributes);
        return node;
    }

    public bool HasAnyValue()
    {
        return this.GetPrimaryValue() != null || this.GetSecondaryValue() != null;
    }

    /// <summary>
    /// The checks run in order. Bit 1024 overrides everything, then any secondary bit means true.
    /// Next, a non-null computed value under bit 256 means true. Failing those, the result falls
    /// back to the stored field, even under 256.
    /// </summary>
    public bool NeedsResolution()
    {
        if ((this.Flags & (Mode5) 1024) == (Mode5) 1024)
            return false;
        if ((this.Flags & (Mode5) 12) != 0)
            return true;
        if ((this.Flags & (Mode5) 256) != 0 && this.ComputeValue() != null)
            return true;
        return this.Value != null;
    }

    public bool IsAbsent()
    {
        return !this.NeedsResolution() && !this.HasAnyValue();
    }

    /// <summary>
    /// The value starts as Value2.dhbw. The method returns false only for the Empty sentinel when
    /// no secondary-flagged value resolved. In every other case it returns true, even when the
    /// value is still dhbw because no primary value exists or gmnb accepted it.
    /// </summary>
    internal bool TryGetValue(ArgumentNode dict, out Value2 value)
    {
        value = Value2.dhbw;
        if ((this.Flags & (Mode5) 12) != 0)
        {
            Value2 resolved = (this.Flags & (Mode5) 256) == 0 ? this.Value : this.ComputeValue();
            if (resolved != null)
            {
                value = resolved;
                return true;
            }
        }
        if (this == FlaggedValue.Empty)
            return false;
        Value2 primary = this.GetPrimaryValue();
        if (primary != null && !BigIntegerHelper.gmnb(primary))
            value = ((IPathMerger) primary).__n09f3cffb8e3bc9940e116a6a(dict, PropertyKeys.fffd);
        return true;
    }

    /// <summary>
    /// Built with zero flags. Its assignment hook reports through Diagnostics2.dxgl with a string
    /// from the table.
    /// </summary>
    private sealed class SentinelValue : FlaggedValue
    {
        public SentinelValue()
            : base(default(Mode5))
        {
        }

        [SpecialName]
        protected internal override void OnValueAssigned(Value2 value)
        {
            Diagnostics2.dxgl(StringTable5.Lookup(-843795405), null);
        }
    }

    /// <summary>
    /// Flags 42 (2+8+32) mark all three flags as present and false. Zero and One are separate
    /// objects from Cache[0] and Cache[1], so reference comparisons between them differ.
    /// </summary>
    internal sealed class NumericValue : FlaggedValue
    {
        public static readonly FlaggedValue.NumericValue Zero;
        public static readonly FlaggedValue.NumericValue One;
        public static readonly FlaggedValue.NumericValue FirstConstant;
        public static readonly FlaggedValue.NumericValue SecondConstant;
        private static readonly FlaggedValue[] Cache;

        static NumericValue()
        {
            FlaggedValue.NumericValue.Zero = new FlaggedValue.NumericValue(DoubleNumber.Create(0));
            FlaggedValue.NumericValue.One = new FlaggedValue.NumericValue(DoubleNumber.Create(1));
            FlaggedValue.NumericValue.FirstConstant = new FlaggedValue.NumericValue(BoolTerm.ajpg);
            FlaggedValue.NumericValue.SecondConstant = new FlaggedValue.NumericValue(BoolTerm.ajph);
            FlaggedValue.NumericValue.Cache = new FlaggedValue[10];
            for (int index = 0; index < FlaggedValue.NumericValue.Cache.Length; ++index)
                FlaggedValue.NumericValue.Cache[index] = new FlaggedValue.NumericValue(DoubleNumber.Create(index));
        }

        /// <summary>
        /// Bit 256 is not in 42, so the field is assigned without any hook.
        /// </summary>
        private NumericValue(Value2 value)
            : base((Mode5) 42)
        {
            this.Value = value;
        }

        /// <summary>
        /// The unsigned comparison folds negatives into large values. Thus -1 becomes 4294967295,
        /// which is at least 10, and gets a new plain FlaggedValue, while 0 to 9 return shared
        /// cached instances.
        /// </summary>
        public static FlaggedValue FromInt(int num)
        {
            FlaggedValue[] cache = FlaggedValue.NumericValue.Cache;
            if ((uint) num >= (uint) cache.Length)
                return new FlaggedValue((Value2) num, (Mode5) 42);
            return cache[num];
        }
    }
}
