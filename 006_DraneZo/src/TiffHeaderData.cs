/// <summary>
/// Value-type record of fourteen unsigned fields, thirteen uint and one ushort (Field4), all zero
/// by default.
/// </summary>
internal struct TiffHeaderData
{
	internal uint Field0;
	internal uint Field1;
	internal uint Field2;
	internal uint Field3;
	internal ushort Field4;
	internal uint Field5;
	internal uint Field6;
	internal uint Field7;
	internal uint Field8;
	internal uint Field9;
	internal uint Field10;
	internal uint Field11;
	internal uint Field12;
	internal uint Field13;
}
