/// <summary>
/// Fixed inline array of five T values; the runtime repeats _element0 five times inside the struct.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(5)]
internal struct InlineBuffer<T>
{
    private T _element0;
}
