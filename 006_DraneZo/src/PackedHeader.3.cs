/// <summary>
/// Struct of fourteen fields, thirteen uint and one ushort, named only by position.
/// </summary>
internal struct PackedHeader
{
  internal uint Reserved1;
  internal uint Reserved2;
  internal uint Reserved3;
  internal uint Reserved4;
  /// <summary>
  /// This is the only ushort among the uint fields, so the default sequential layout pads two bytes
  /// after it.
  /// </summary>
  internal ushort Reserved5;
  internal uint Reserved6;
  internal uint Reserved7;
  internal uint Reserved8;
  internal uint Reserved9;
  internal uint Reserved10;
  internal uint Reserved11;
  internal uint Reserved12;
  internal uint Reserved13;
  internal uint Reserved14;
}
