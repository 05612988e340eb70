using System;

internal sealed class BinaryStateHolder :
BinarySerializable,ILevelSetter
{
	private Int16 _count=2;
	private SerializableModel _box=new SerializableModel();
	private ExtraData _clipRange=new ExtraData();
	public BinaryStateHolder()
	{
	}
	public SerializableModel GetModel()
	{
		return _box;
	}
	public void SetModel(SerializableModel value)
	{
		_box = value;
	}
	/// <summary>
	/// Level 0 moves nothing, 1 only the model, and 2 or more the model then the clip range. Reader
	/// and writer must use the same level.
	/// </summary>
	protected override void Deserialize(System.IO.BinaryReader br)
	{
		if (_count > 0) 
		{
		_box.ReadBytes(br);
		}
		if (_count > 1) 
		{
		_clipRange.ReadBytes(br);
		}
	}
	protected override void Serialize(System.IO.BinaryWriter bw)
	{
		if (_count > 0) 
		{
		_box.WriteBytes(bw);
		}
		if (_count > 1) 
		{
		_clipRange.WriteBytes(bw);
		}
	}
	public void SetLevel(Int16 count)
	{
		_count = count;
	}
}
