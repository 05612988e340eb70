/*
 * Keeps one float per item of an attached sequence, starting each at a fill value that defaults to
 * 0.35 mm converted to points. Reattaching resizes the array, keeping values that still fit and
 * giving new slots the current fill. The active index starts at 1, and out-of-range reads or
 * writes fall back to index 1.
 */
using System;

internal sealed class ValueSeries {
    public static readonly float DefaultFill;

    internal ItemSequence4 Source;

    internal float[] Values;

    public float Fill;

    internal bool IsFixed;

    internal int ActiveIndex = 1;
    public ValueSeries(ItemSequence4 a) {
        InitializeFill();
        AttachSource(a);
    }
    static ValueSeries() {
        DefaultFill = PageGeometry.MillimetersToPoints(0.35f);
    }
    private void InitializeFill() {
        Fill = DefaultFill;
    }
    public ItemSequence4 GetSource() => Source;
    public void AttachSource(ItemSequence4 a) {
        Source = a;
        // On the first attach the array is created and FillValues sets every slot, and Fill, to
        // the current fill.
        if (Values == null) {
            Values = new float[a.GetItems().Length];
            FillValues(Fill);
        } else {
            // Example: old values [a, b, c] with a five-item sequence give [a, b, c, Fill, Fill];
            // with a two-item sequence they give [a, b].
            float[] array = new float[a.GetItems().Length];
            ArrayHelper2.Fill(array, 0, array.Length, Fill);
            for (int i = 0; i < Values.Length && i < array.Length; i++) {
                array[i] = Values[i];
            }
            Values = array;
        }
    }
    public int GetActiveIndex() => ActiveIndex;
    public void SetActiveIndex(int a) {
        ActiveIndex = a;
    }
    public void FillValues(float a) {
        Fill = a;
        for (int i = 0; i < Values.Length; i++) {
            Values[i] = a;
        }
    }
    public bool GetFixedFlag() => IsFixed;
    public void SetFixedFlag(bool a) {
        IsFixed = a;
        // Clearing the flag resets Fill to the default but leaves the stored values as they are.
        if (!a) {
            Fill = DefaultFill;
        }
    }
    public bool IsBelowThreshold() {
        // Returns false when the active index is past the end. Otherwise it returns true only when
        // the active value, converted back to millimetres, exceeds 0.35.
        return ((ActiveIndex <= Values.Length - 1) ? (PageGeometry.PointsToMillimeters(Values[ActiveIndex]) > 0.35f) : false);
    }
    public float GetValue(int a) {
        // Example: index -1 or 7 on five values reads Values[1].
        if (a < 0 || a > Values.Length - 1) {
            a = 1;
        }
        return Values[a];
    }
    public void SetValue(float a, int b) {
        if (b < 0 || b > Values.Length - 1) {
            b = 1;
        }
        Values[b] = a;
    }
    public ColorValue8 GetColor(int a) => Source.__n4514872972cfc64c08ffca8e(a);
    internal void Scale(float a) {
        for (int i = 0; i < Values.Length; i++) {
            // Multiplies stored values only; Fill keeps its unscaled value.
            Values[i] *= a;
        }
    }
    public object Clone() {
        ValueSeries obj = new ValueSeries(Source);
        // The constructor attaches Source, and this call reattaches to the sequence held in
        // Source's tag. The values are then replaced by a full copy, so the clone's array length
        // follows the original rather than the tagged sequence.
        obj.AttachSource((ItemSequence4)Source.GetTag());
        obj.IsFixed = IsFixed;
        obj.Fill = Fill;
        obj.Values = new float[Values.Length];
        Array.Copy(Values, obj.Values, Values.Length);
        return obj;
    }
}
