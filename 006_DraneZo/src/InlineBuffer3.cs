/// <summary>
/// InlineArray(3) makes the runtime lay out three consecutive T values, and the single field is the
/// first of them.
/// </summary>
[System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray (3)]
internal struct InlineBuffer3<T>
{
  private T element;
}
