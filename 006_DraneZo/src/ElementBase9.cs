/// <summary>
/// An abstract value that serves as its own timing and formatted representation: AsValue,
/// ToFormatted and Copy all return this same instance. Subclasses supply the scale, readiness and
/// slot queries. The nested ElementConverter turns parsed values into forms that this type can use.
/// </summary>
internal abstract class ElementBase9 : Value2, BlockValue, ITimingValues {
    public abstract double MeasureScale();
    public abstract double MeasureScale(Argument2 argument);
    public abstract bool IsReady();
    public abstract int GetSlot();
    public abstract int GetSlot(Argument2 argument);
    /// <summary>
    /// Fixed at 1 for every subclass.
    /// </summary>
    public int GetDefaultIndex() {
        return 1;
    }
    /// <summary>
    /// Intentionally empty; calling it has no effect on this type.
    /// </summary>
    public void SetLevel(int level) {
    }
    public override ITimingValues AsValue() {
        return this;
    }
    public override BlockValue ToFormatted() {
        return this;
    }
    /// <summary>
    /// Returns the same instance, so a "copy" shares all of its state with the original.
    /// </summary>
    public override object Copy() {
        return this;
    }
    internal class ElementConverter : ResolverNode {
        /// <summary>
        /// The checks run in a fixed order: interned keys are wrapped, ElementBase9 values are
        /// passed through unchanged, number factories are rescaled, any value with a non-null
        /// formatted form returns that form, and AdjustResult handles whatever remains.
        /// </summary>
        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node) {
            if (value is InternedKey) {
                return new ValueWrapper2(value);
            }
            if (value is ElementBase9) {
                return value;
            }
            if (value is NumberFactory) {
                // The factor 72 / resolution converts from device units; for example, a resolution
                // of 96 gives 0.75, and a resolution of 72 leaves the scale at 1.
                float resolution = context.GetSettings().GetDevice().GetResolution();
                return Defaults.CreateNumber(value.AsValue().MeasureScale(), StringDecoder2.GetString(1580723008), 72f / resolution);
            }
            BlockValue formatted = value.ToFormatted();
            if (formatted != null) {
                return (Value2)(object)formatted;
            }
            return AdjustResult(value, context, node);
        }
        public override object Clone() {
            return MemberwiseClone();
        }
    }
}
