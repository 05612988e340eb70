/*
 * Wraps one mutable object as a DocumentItem, registered under a looked-up name with the base flag
 * set to true. Only the value accessors, GetName and ToString work. Hashing, equality, Clone,
 * Copy, Apply and GetKind all throw the same exception, so an instance cannot be hashed, compared,
 * duplicated or applied.
 */
using System;

internal sealed class PatternHost : DocumentItem {
    private object value;
    public PatternHost(object value)
        : base(StringTable5.Lookup(-844702394), true) {
        this.value = value;
    }
    public object GetValue() {
        return value;
    }
    public void SetValue(object value) {
        this.value = value;
    }
    public override int GetHashCode() {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    public override bool Equals(object obj) {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    public override object Clone() {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    public override DocumentItem Copy() {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    public override string GetName() {
        return StringTable5.Lookup(-844702394);
    }
    public override bool Apply(EvalStack stack) {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    /// <summary>
    /// Always throws, because Apply does.
    /// </summary>
    public bool TryApply(EvalStack stack) {
        return Apply(stack);
    }
    public override string GetKind() {
        throw new Exception(StringTable5.Lookup(-845033640));
    }
    /// <summary>
    /// Throws NullReferenceException when the held value is null, and Describe does the same.
    /// </summary>
    public override string ToString() {
        return value.ToString();
    }
    public string Describe() {
        return ToString();
    }
}
