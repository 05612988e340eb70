/// <summary>
/// Value type of fourteen mutable internal fields. Thirteen are uint and Offset5 alone is ushort,
/// so the field widths are not uniform.
/// </summary>
internal struct MetricsRecord
{
	internal uint Offset1;

	internal uint Offset2;

	internal uint Offset3;

	internal uint Offset4;

	internal ushort Offset5;

	internal uint Offset6;

	internal uint Offset7;

	internal uint Offset8;

	internal uint Offset9;

	internal uint Offset10;

	internal uint Offset11;

	internal uint Offset12;

	internal uint Offset13;

	internal uint Offset14;
}
