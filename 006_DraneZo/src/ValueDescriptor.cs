/*
 * Describes one property slot as a stored or computed value plus packed Enabled, Visible and
 * Frozen flags, each paired with a Specified bit that records whether it was set at all. The
 * Computed bit sends reads through ComputeValue and writes through NotifyValueSet, which the base
 * class rejects, so computed slots rely on a subclass override. ExportProperties turns a
 * descriptor into an array object of named entries, and the nested types supply a shared Default
 * and cached descriptors for small integers.
 */
using System.Runtime.CompilerServices;

internal partial class ValueDescriptor
{
    /// <summary>
    /// Holds the three attribute values, their Specified companions, Computed and Unset; every
    /// accessor below reads or writes this one field.
    /// </summary>
    internal BindingFlags2 flags;
    internal ScriptValue2 storedValue;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected ValueDescriptor(BindingFlags2 access)
    {
        // Unset is masked off the caller's flags, so a descriptor built here starts without it.
        flags = access & ~BindingFlags2.Unset;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueDescriptor(ScriptValue2 dic, BindingFlags2 access)
        : this(access)
    {
        // Flags are already set by the chained constructor, so a Computed descriptor hands the
        // value to NotifyValueSet first; the base version calls ThrowHelper2.ThrowNotImplemented,
        // so this path needs an override.
        if ((flags & BindingFlags2.Computed) != 0)
            NotifyValueSet(dic);

        storedValue = dic;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ValueDescriptor(ScriptValue2 dic, bool? visible, bool? enabled, bool? frozen)
    {
        // No constructor is chained, so flags is still zero here, the Computed test cannot pass
        // and the value is always stored directly.
        if ((flags & BindingFlags2.Computed) != 0)
            NotifyValueSet(dic);

        storedValue = dic;

        if (visible != null)
        {
            SetVisible(visible.Value);
            MarkVisibleState(true);
        }

        if (enabled != null)
        {
            SetEnabled(enabled.Value);
            MarkEnabledState(true);
        }

        if (frozen != null)
        {
            SetFrozen(frozen.Value);
            MarkFrozenState(true);
        }
    }

    public ValueDescriptor(ValueDescriptor access)
    {
        // Flags start at zero, so SetValue stores whatever the source resolves to right now, and
        // the copy does not carry the Computed bit.
        SetValue(access.ResolveValue());
        SetEnabled(access.IsEnabled());
        // Each Mark call runs after its Set call because Set always turns the Specified bit on;
        // Mark then restores the source's own state, so a source with both bits clear yields a
        // copy with both clear.
        MarkEnabledState(access.HasEnabledState());
        SetFrozen(access.IsFrozen());
        MarkFrozenState(access.HasFrozenState());
        SetVisible(access.IsVisible());
        MarkVisibleState(access.HasVisibleState());
    }

    /// <summary>
    /// Shared sentinel compared by reference in ExportProperties and TryResolve.
    /// </summary>
    public static readonly ValueDescriptor Default = new ReadOnlyDescriptor();

    internal virtual ScriptValue2 GetPrimary() => null;

    internal virtual ScriptValue2 GetSecondary() => null;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsEnabled() => !((flags & BindingFlags2.Enabled) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void SetEnabled(bool value)
    {
        flags |= BindingFlags2.EnabledSpecified;
        if (value)
            flags |= BindingFlags2.Enabled;
        else
            flags &= ~BindingFlags2.Enabled;
    }

    /// <summary>
    /// True when either the Enabled bit or EnabledSpecified is set, so flags holding Enabled alone
    /// still count as specified.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool HasEnabledState() => !((flags & (BindingFlags2.Enabled | BindingFlags2.EnabledSpecified)) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void MarkEnabledState(bool value)
    {
        if (value)
            flags |= BindingFlags2.EnabledSpecified;
        else
            flags &= ~BindingFlags2.EnabledSpecified;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsVisible() => !((flags & BindingFlags2.Visible) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void SetVisible(bool value)
    {
        flags |= BindingFlags2.VisibleSpecified;
        if (value)
            flags |= BindingFlags2.Visible;
        else
            flags &= ~BindingFlags2.Visible;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool HasVisibleState() => !((flags & (BindingFlags2.Visible | BindingFlags2.VisibleSpecified)) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void MarkVisibleState(bool value)
    {
        if (value)
            flags |= BindingFlags2.VisibleSpecified;
        else
            flags &= ~BindingFlags2.VisibleSpecified;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsFrozen() => !((flags & BindingFlags2.Frozen) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void SetFrozen(bool value)
    {
        flags |= BindingFlags2.FrozenSpecified;
        if (value)
            flags |= BindingFlags2.Frozen;
        else
            flags &= ~BindingFlags2.Frozen;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool HasFrozenState() => !((flags & (BindingFlags2.Frozen | BindingFlags2.FrozenSpecified)) == 0);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void MarkFrozenState(bool value)
    {
        if (value)
            flags |= BindingFlags2.FrozenSpecified;
        else
            flags &= ~BindingFlags2.FrozenSpecified;
    }

    /// <summary>
    /// The base ComputeValue returns null, so a Computed descriptor without an override resolves to
    /// null.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ScriptValue2 ResolveValue() => ((flags & BindingFlags2.Computed) != 0) ? ComputeValue() : storedValue;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void SetValue(ScriptValue2 pin)
    {
        if ((flags & BindingFlags2.Computed) != 0)
            NotifyValueSet(pin);

        storedValue = pin;
    }

    protected internal virtual ScriptValue2 ComputeValue() => null;

    protected internal virtual void NotifyValueSet(ScriptValue2 pin) => ThrowHelper2.ThrowNotImplemented(null);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BindingFlags2 GetFlags() => flags;

    public static ScriptValue2 ExportProperties(Context6 context, ValueDescriptor descriptor, bool onlySpecified)
    {
        if (descriptor == Default)
            return ScriptValue2.Empty;

        ArrayObject imap = context.GetDocument().GetRegistry().GetFactory().CreateArray(MfnArrayExtensions.EmptyArray);
        // Up to four entries are added, one or two value entries followed by ReadGranted and
        // DirectInfo, each wrapped in a descriptor with Enabled, Visible and Frozen set.
        ArgumentList imapctx = new ArgumentList(4, false);
        // Specified descriptors export their resolved value as Data, with null becoming Empty;
        // others export their primary and secondary sources as Direct and Indirect.
        if (descriptor.IsSpecified())
        {
            imapctx[(CachedString)"Data"] = new ValueDescriptor(descriptor.ResolveValue() ?? ScriptValue2.Empty, BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
            // LegacyData carries IsVisible and is added whenever any flag bit is set.
            if ((int)descriptor.flags != 0 || descriptor.HasVisibleState())
                imapctx[(CachedString)"LegacyData"] = new ValueDescriptor((ScriptValue2)descriptor.IsVisible(), BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
        }
        else
        {
            imapctx[(CachedString)"Direct"] = new ValueDescriptor(descriptor.GetPrimary() ?? ScriptValue2.Empty, BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
            imapctx[(CachedString)"Indirect"] = new ValueDescriptor(descriptor.GetSecondary() ?? ScriptValue2.Empty, BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
        }

        // With onlySpecified, ReadGranted and DirectInfo appear only when HasEnabledState or
        // HasFrozenState holds, so flags of VisibleSpecified alone export Data and LegacyData but
        // neither of these.
        if (!onlySpecified || descriptor.HasEnabledState())
            imapctx[(CachedString)"ReadGranted"] = new ValueDescriptor((ScriptValue2)descriptor.IsEnabled(), BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
        if (!onlySpecified || descriptor.HasFrozenState())
            imapctx[(CachedString)"DirectInfo"] = new ValueDescriptor((ScriptValue2)descriptor.IsFrozen(), BindingFlags2.Enabled | BindingFlags2.Visible | BindingFlags2.Frozen);
        imap.AddEntries(imapctx);

        return imap;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool HasAnySource() => (GetPrimary() is not null || GetSecondary() is not null);

    /// <summary>
    /// Specified means Unset is clear and either a Visible bit is set, a Computed descriptor's
    /// ComputeValue is non-null, or storedValue is non-null.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsSpecified() => (flags & BindingFlags2.Unset) != BindingFlags2.Unset &&
        ((flags & (BindingFlags2.Visible | BindingFlags2.VisibleSpecified)) != 0 ||
        ((flags & BindingFlags2.Computed) != 0 && ComputeValue() is not null) ||
        storedValue is not null);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool IsUnset() => IsSpecified() ? false : !HasAnySource();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool TryResolve(ArrayObject doc, out ScriptValue2 pin)
    {
        pin = ScriptValue2.Empty;
        // Only a descriptor with a Visible bit offers its own value, and a null value falls
        // through to the source lookup below.
        if ((flags & (BindingFlags2.Visible | BindingFlags2.VisibleSpecified)) != 0)
        {
            ScriptValue2 res = (flags & BindingFlags2.Computed) != 0 ? ComputeValue() : storedValue;
            if (res is not null)
            {
                pin = res;
                return true;
            }
        }

        if (this == Default)
            return false;

        ScriptValue2 indir = GetPrimary();
        if (indir is not null)
        {
            // A non-empty primary source must implement IColorMixer or the cast throws
            // InvalidCastException; it is mixed with the given array object and
            // MfnArrayExtensions.EmptyArray.
            if (!BigNumberHelper.IsEmpty(indir))
            {
                IColorMixer mixer = (IColorMixer)(object)indir;
                pin = mixer.Mix(doc, MfnArrayExtensions.EmptyArray);
            }
        }

        // Any descriptor other than Default returns true here even when no source was found, in
        // which case pin stays Empty.
        return true;
    }

    private sealed partial class ReadOnlyDescriptor : ValueDescriptor
    {
        protected internal override void NotifyValueSet(ScriptValue2 value)
        {
            ThrowHelper2.ThrowInvalidOperation("Sub overr", null);
        }
    }

    // Optimize usage of digit references (0-9)
    internal sealed class IndexedDescriptor : ValueDescriptor
    {
        static IndexedDescriptor()
        {
            // Index0 and Index1 are separate instances from cache[0] and cache[1], so comparing
            // them by reference with ForIndex results gives false.
            Index0 = new IndexedDescriptor(CachedNumber.Create(0));
            Index1 = new IndexedDescriptor(CachedNumber.Create(1));
            Standard = new IndexedDescriptor(CachedBoolean.True);
            Extended = new IndexedDescriptor(CachedBoolean.False);
            cache = new ValueDescriptor[10];
            for (int i = 0; i < cache.Length; i++)
                cache[i] = new IndexedDescriptor(CachedNumber.Create(i));
        }

        /// <summary>
        /// Only the three Specified bits are set, so the attribute values read false yet count as
        /// specified, and with Computed clear the stored value is returned directly.
        /// </summary>
        private IndexedDescriptor(ScriptValue2 pin) : base(BindingFlags2.EnabledSpecified | BindingFlags2.VisibleSpecified | BindingFlags2.FrozenSpecified)
        {
            storedValue = pin;
        }

        private static readonly ValueDescriptor[] cache;

        public static readonly IndexedDescriptor Index0;

        public static readonly IndexedDescriptor Index1;

        public static readonly IndexedDescriptor Standard;

        public static readonly IndexedDescriptor Extended;

        public static ValueDescriptor ForIndex(int pin)
        {
            ValueDescriptor[] jobs;
            // The unsigned cast sends negatives to the allocation path as well: -1 becomes
            // 4294967295, which fails the bound of 10, while 7 returns cache[7].
            return ((uint)pin >= (jobs = cache).Length) ?
                new ValueDescriptor((ScriptValue2)pin, BindingFlags2.EnabledSpecified | BindingFlags2.VisibleSpecified | BindingFlags2.FrozenSpecified) : jobs[pin];
        }
    }
}
