/// <summary>
/// Stores four T values inline, and the single field is element zero.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(4)]
internal struct InlineBuffer2<T>
{
    private T element;
}
