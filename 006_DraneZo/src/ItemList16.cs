/// <summary>
/// Reads a table of 16-bit offsets at dataLength and builds one T0 per entry, in table order.
/// </summary>
internal sealed class ItemList16<T0> : RecordBase where T0 : MessageBase, new() {
	internal ItemList16(long dataLength)
	: base(dataLength) {
		items = new System.Collections.Generic.List<T0>();
	}
	internal int ItemCount() {
		return items.Count;
	}
	internal T0 this[int index] { get {return items[index];} }
	public T0[] Snapshot() {
		return items.ToArray();
	}
	public override void __n4deed728285d7e8fddd012cd(BinaryStreamReader context) {
		context.SeekTo(dataLength);
		
		System.Collections.Generic.List<ushort> keys = ReadUInt16List(context);
		for (int i = 0; i < keys.Count; ++i) {
			T0 element = new T0();
			// Offsets are relative to dataLength: with dataLength 100 and key 8, the element is
			// read at 108.
			element.Read(dataLength + keys[i], context);
			items.Add(element);
		}
	}
	private readonly System.Collections.Generic.List<T0> items;
}
