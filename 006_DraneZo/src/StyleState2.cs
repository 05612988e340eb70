/// <summary>
/// Range-values node holding a separator byte, an offset, a count, a TextPlacement, a byte count
/// and a child list. The accessors read different fields than their names suggest: GetFlags reads
/// _SeparatorId, GetOffsetX reads _Offset, GetOffsetY reads _Count and GetCount reads _ByteCount.
/// WriteTo writes a decoded name, the separator and the offset, then the placement through Apply, a
/// comma, the count and the byte count, with decoded delimiters between them; the child list is not
/// written. Dispose sets the placement and list to null, after which Clone throws, because the List
/// constructor rejects a null collection. Clone puts the same children into a new list and keeps
/// the same TextPlacement reference.
/// </summary>
internal sealed class StyleState2 : ResourceBase2
{
	private byte _SeparatorId;
	private int _Offset;
	private int _Count;
	private TextPlacement _Ranges;
	private int _ByteCount;
	private global::System.Collections.Generic.List<ResourceBase2> _Values = new();
	internal StyleState2() : base(NodeKind13.RangeValues) { }
	internal byte GetFlags() => _SeparatorId;
	internal void SetFlags(byte value) => _SeparatorId = value;
	internal int GetOffsetX() => _Offset;
	internal void SetOffsetX(int value) => _Offset = value;
	internal int GetOffsetY() => _Count;
	internal void SetOffsetY(int value) => _Count = value;
	internal TextPlacement GetPayload() => _Ranges;
	internal void SetPayload(TextPlacement value) => _Ranges = value;
	internal int GetCount() => _ByteCount;
	internal void SetCount(int value) => _ByteCount = value;
	internal global::System.Collections.Generic.List<ResourceBase2> GetChildren() => _Values;
	internal void SetChildren(global::System.Collections.Generic.List<ResourceBase2> value) => _Values = value;
	internal override void WriteTo(OutputWriter writer)
	{
		writer.WriteName(StringDecoder2.GetString(1579633457)).WriteValue(_SeparatorId).WriteDelimiter(StringDecoder2.GetString(1579581764)).WriteInt(_Offset).WriteDelimiter(StringDecoder2.GetString(1579581778));
		_Ranges.Apply(writer, null).WriteChar(',').WriteInt(_Count).WriteDelimiter(StringDecoder2.GetString(1579581795)).WriteValue(_ByteCount);
	}
	public override void Dispose()
	{
		_Ranges = null;
		_Values = null;
	}
	/// <summary>
	/// Make copy
	/// </summary>
	internal override ResourceBase2 Clone()
	{
		StyleState2 copy = new()
		{
			_SeparatorId = GetFlags(),
			_Offset = _Offset,
			_Count = _Count,
			_Ranges = _Ranges,
			_ByteCount = _ByteCount,
			_Values = new global::System.Collections.Generic.List<ResourceBase2>(_Values)
		};
		ResourceBase2 result = copy;
		return result;
	}
}
