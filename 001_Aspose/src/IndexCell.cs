/// <summary>
/// 表示一个整数值对象。
/// </summary>
internal sealed class IndexCell : CellBase
{
	/// <summary>
	/// 值。
	/// </summary>
	internal int Value;
	
	/// <summary>
	/// 不带值的构造函数，不会初始化成员。
	/// </summary>
	public IndexCell()
	{
	}

	/// <summary>
	/// Reports the eRef kind for this cell.
	/// </summary>
	internal override ValueKind3 GetTagNumber()
	{
		return ValueKind3.eRef;
	}
	
	internal override CellBase Clone()
	{
		// Copies the int value and the two flags inherited from CellBase into a new instance.
		IndexCell k = new IndexCell();
		k.Value = Value;
		k.IsNotGofWidth = IsNotGofWidth;
		k.AheadCrossedDoubleDots = AheadCrossedDoubleDots;
		return k;
	}

	internal override object GetValue()
	{
		// Returns the int boxed as an object, so each call allocates.
		return Value;
	}
}
