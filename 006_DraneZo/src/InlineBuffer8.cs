/// <summary>
/// InlineArray(8) makes the runtime lay out eight consecutive T values, and the single field is the
/// first of them.
/// </summary>
[System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray (8)]
internal struct InlineBuffer8<T>
{
  private T element;
}
