using System.Runtime.InteropServices;

/// <summary>
/// A typed array view of 16-bit signed integers.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("Int16Array")]
[Priority(PriorityLevel.Normal)]
internal sealed class Int16Array : TypedArrayBase<short>
{
  /// <summary>
  /// The number of bytes per element.
  /// </summary>
  [DomName("BYTES_PER_ELEMENT")]
  public static readonly byte BYTES_PER_ELEMENT = 2;

  /// <summary>
  /// Gets or sets the value of an element in the view.
  /// </summary>
  /// <param name="index">
  /// The index.
  /// </param>
  /// <returns>
  /// The value.
  /// </returns>
  public override short this[int index]
  {
    // The byte position is ByteOffset + index * 2. For example, ByteOffset 4 and index 3 use bytes
    // 10 and 11.
    get => ByteBuffer3.ReadInt16(Buffer, ByteOffset + index * BYTES_PER_ELEMENT);
    set => ByteBuffer3.WriteInt16(Buffer, ByteOffset + index * BYTES_PER_ELEMENT, value);
  }
}
