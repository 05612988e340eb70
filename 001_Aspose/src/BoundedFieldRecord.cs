/// <summary>
/// Record that passes 255 to its base and keeps the given FieldInfoHolder for GetFieldInfo.
/// </summary>
internal sealed class BoundedFieldRecord : RecordBase3
{
	private readonly FieldInfoHolder fieldInfo;

	public BoundedFieldRecord(RandomSource3 source, FieldInfoHolder info) : base(source, 255)
	{
	  fieldInfo = info;
	}

	public FieldInfoHolder GetFieldInfo()
	{
	  return fieldInfo;
	}
}
