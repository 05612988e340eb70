using System;

/// <summary>
/// Value type wrapping one byte; equality and hashing look only at that byte, so two instances
/// holding the same number are always equal.
/// </summary>
internal struct SmallEnum : IFourStateValue, IEquatable<IFourStateValue>, IEquatable<SmallEnum> {
    // Значение перечисления stored в виде byte для экономии памяти.
    private readonly byte value;
    // Конструктор создает экземпляр структуры со значением перечисления 
    private SmallEnum(byte value) {
        this.value = value;
    }
    /// <summary>
    /// First holds zero, so default(SmallEnum) and an unassigned field compare equal to First.
    /// </summary>
    public static readonly SmallEnum First = new SmallEnum(default);
    public static readonly SmallEnum Second = new SmallEnum(1);
    public static readonly SmallEnum Third = new SmallEnum(2);
    /// <summary>
    /// Conversion to byte (for efficient storage).
    /// </summary>
    /// <param name="value">Value to be converted.</param>
    public static explicit operator byte(SmallEnum value) => value.value;
    /// <inheritdoc />
    public bool Equals(SmallEnum other) => value == other.value;
    /// <inheritdoc />
    public bool Equals(IFourStateValue other) => other is SmallEnum e && Equals(e);
    /// <inheritdoc />
    public override bool Equals(object obj) =>
        obj != null && obj is SmallEnum && Equals((SmallEnum)obj);
    /// <inheritdoc />
    public override int GetHashCode() => value.GetHashCode();
    /// <inheritdoc />
    public static bool operator ==(SmallEnum a, SmallEnum b) => a.Equals(b);
    /// <inheritdoc />
    public static bool operator !=(SmallEnum a, SmallEnum b) => !a.Equals(b);
}
