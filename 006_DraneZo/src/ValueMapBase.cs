/// <summary>
/// Keeps a double array whose entries are clamped and scaled by limits a subclass supplies: none,
/// one shared min/max pair, or one pair per value. The values convert to bytes and back over
/// 0..255, and to a list of real-number stream objects.
/// </summary>
internal abstract class ValueMapBase : IDataSource2 {
    private double[] values;

    protected abstract double[] GetLimits();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract ColorSpaceKind GetRoot();

    internal double[] GetValues() => values;
    internal void SetValues(double[] a) => values = a;

    /// <summary>
    /// Null limits or values fail; zero or two limits pass; any other count must be exactly two per
    /// value.
    /// </summary>
    protected bool HasValidLimits() {
        if (GetLimits() is null || GetValues() is null) { return false; }
        int limitCount = GetLimits().Length;
        if (limitCount != 2 && limitCount != 0) {
            return limitCount == GetValues().Length * 2;
        }
        return true;
    }

    /// <summary>
    /// Returns b unchanged unless the limits are valid and non-empty and index a is in range; a
    /// two-entry table is shared, so every index reads pair 0.
    /// </summary>
    protected double ClampValue(int a, double b) {
        var limits = GetLimits();
        if (HasValidLimits() && a >= 0 && a < GetValues().Length && limits.Length != 0) {
            if (limits.Length == 2) { a = 0; }
            if (b < limits[a * 2]) {
                b = limits[a * 2];
            } else if (b > limits[a * 2 + 1]) {
                b = limits[a * 2 + 1];
            }
        }
        return b;
    }

    protected void SetValueAt(double a, int b) {
        var currentValues = GetValues();
        currentValues[b] = ClampValue(b, a);
    }

    private byte EncodeComponent(double a, int b) {
        double value = ClampValue(b, a);
        if (GetLimits().Length == 0) {
            return (byte)value;
        }
        int limitIndex = b * 2;
        if (GetLimits().Length == 2) {
            limitIndex = 0;
        }
        value -= GetLimits()[limitIndex];
        double range = GetLimits()[limitIndex + 1] - GetLimits()[limitIndex];
        // Maps min..max onto 0..255 with rounding: limits [0, 1] and a value of 0.5 give 127.5 +
        // 0.5, stored as 128.
        return (byte)(value * 255.0 / range + 0.5);
    }

    private double DecodeComponent(byte a, int b) {
        if (GetLimits().Length == 0) {
            return a;
        }
        int limitIndex = b * 2;
        if (GetLimits().Length == 2) {
            limitIndex = 0;
        }
        double range = GetLimits()[limitIndex + 1] - GetLimits()[limitIndex];
        // Inverse scaling: with limits [0, 1], byte 128 returns about 0.502, not exactly 0.5.
        return GetLimits()[limitIndex] + a * range / 255.0;
    }

    public byte[] ToBytes() {
        var currentValues = GetValues();
        var bytes = new byte[currentValues.Length];
        for (int i = 0; i < currentValues.Length; i++) { bytes[i] = EncodeComponent(GetValues()[i], i); }
        return bytes;
    }

    public void FromBytes(byte[] a) {
        // Each decoded value is clamped and written by index, so a must be no longer than the
        // values array.
        for (int i = 0; i < a.Length; i++) { SetValueAt(DecodeComponent(a[i], i), i); }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual System.Collections.Generic.IList<IStreamObject> GetNumberObjects() {
        var currentValues = GetValues();
        var objects = new IStreamObject[currentValues.Length];
        for (int i = 0; i < currentValues.Length; i++) { objects[i] = PdfObjectFactory.CreateRealNumber(GetValues()[i]); }
        return objects;
    }
}
