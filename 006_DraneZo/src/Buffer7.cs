/// <summary>
/// Inline array of seven T0 elements stored directly inside the struct.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(7)]
internal struct Buffer7<T0> {
    private T0 element;
}
