/// <summary>
/// Value type with two ushort fields and one uint field, copied whole on assignment.
/// </summary>
internal struct PointStruct
{
	public ushort First;
	public ushort Second;
	public uint Third;
}
