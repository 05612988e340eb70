/// <summary>
/// Marks a section of a pvs source by unsigned offset and length.
/// </summary>
internal sealed class StreamSegment : mci {
  internal pvs Source;
  internal uint Offset;
  internal uint Length;
}
