/// <summary>
/// Value struct of fourteen fields, thirteen uint and one ushort Flags in fifth position; assigning
/// it copies every field.
/// </summary>
internal struct ImageHeaderData
{
	internal uint Field1;
	internal uint Field2;
	internal uint Field3;
	internal uint Field4;
	internal ushort Flags;
	internal uint Field6;
	internal uint Field7;
	internal uint Field8;
	internal uint Field9;
	internal uint Field10;
	internal uint Field11;
	internal uint Field12;
	internal uint Field13;
	internal uint Field14;
}
