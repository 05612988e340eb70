[System.Serializable]
internal sealed partial class ConfigurableSlot : ConfigurableBase {
    private BoundValue slotValue;
    /// <summary>
    /// A new slot is enumerable, writable and configurable, and holds no value, so reads return
    /// UndefinedValue until a value is set.
    /// </summary>
    public ConfigurableSlot(ConfigContext context, string name) : base(context, name) {
        SetEnumerable(true);
        SetWritable(true);
        SetConfigurable(true);
    }
    public override bool IsAccessor {
        get {
            return false;
        }
    }
    public override ConfigurableBase Clone() {
        ConfigurableSlot copy = new ConfigurableSlot(GetContext(), GetName(), slotValue);
        // Copies the three flags from this slot, so changes made after construction carry over to
        // the clone.
        copy.SetEnumerable(GetEnumerable());
        copy.SetConfigurable(GetConfigurable());
        copy.SetWritable(GetWritable());
        return copy;
    }
    public override BoundValue GetValue(ConfigContext context) {
        // A null stored value reads as UndefinedValue.
        if (slotValue != null) {
            return slotValue;
        }
        return UndefinedValue.Instance;
    }
    public override void SetValue(ConfigContext context, BoundValue value) {
        // A non-writable slot rejects every write with ReadOnlyException and keeps its old value.
        if (!GetWritable()) {
            throw new ReadOnlyException(StringTable5.Lookup(-844372003));
        }
        slotValue = value;
    }
    internal override SlotKind2 Kind {
        get {
            return SlotKind2.Data;
        }
    }
}
