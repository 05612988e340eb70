/// <summary>
/// Holds seven T values inline through InlineArray(7), with _element0 as the first slot and the
/// other six laid out after it.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(7)]
internal struct InlineBuffer5<T>
{
    private T _element0;
} // END struct
