/*
 * Inline array of exactly two T0 values stored inside the struct; the lone declared field is slot
 * 0, so the valid indices are 0 and 1.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(2)]
internal struct PairBuffer<T0> {
    private T0 element;
}
