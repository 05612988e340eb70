/*
 * Inline array of exactly four T0 values held inside the struct itself; the one declared field is
 * slot 0, InlineArray adds the other three, and indices 0 to 3 are valid.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(4)]
internal struct FourItemBuffer<T0> {
    private T0 element;
}
