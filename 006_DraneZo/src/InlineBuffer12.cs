/// <summary>
/// InlineArray struct holding twelve T values stored contiguously inside the struct; firstElement
/// is slot zero, and layout is Auto.
/// </summary>
[global::System.Runtime.CompilerServices.InlineArray(12)]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
internal struct InlineBuffer12<T>
{
    private T firstElement;
}
