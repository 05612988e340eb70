/// <summary>
/// Keeps three parallel arrays, filled by AddEntry from a glyph's Column, Row and Text, so index i
/// in each array describes one entry. GetValue returns the cached lastValue when it is set.
/// Otherwise it builds text from fixed fragments plus each entry's offset, id and label, looping
/// over Ids.Count, so Offsets and Labels must be at least that long. The dynamic-member hooks
/// dispatch on hash. Three hashes read or replace the arrays directly, and two return method
/// bindings. Invoke routes one of those two to AddEntry with args[0] and the other to
/// StringOps.InvokeMember. Unknown hashes go to the base class.
/// </summary>
internal sealed class TableState : PropertyValue {
	public DynamicArray<int> Ids;
	public DynamicArray<int> Offsets;
	public DynamicArray<string> Labels;

	public TableState() : base(default(Handle3)) {
		InitializeCollections(this);
	}

	protected static void InitializeCollections(TableState state) {
		PropertyValue.ResetValue(state);
		state.Ids = new DynamicArray<int>();
		state.Offsets = new DynamicArray<int>();
		state.Labels = new DynamicArray<string>();
	}

	public void AddEntry(Glyph2 entry) {
		Ids.Add(entry.Column);
		Offsets.Add(entry.Row);
		Labels.Add(entry.Text);
	}

	public override string GetValue(ScriptContext4 context) {
		if (lastValue != null)
			return lastValue;

		string result = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579362676), StringDecoder2.GetString(1579367683)), StringDecoder2.GetString(1580465861)), StringDecoder2.GetString(1580708027));
		for (int i = 0; i < Ids.Count; i++) {
			int id = Ids[i];
			string row = StringOps.Concat(StringDecoder2.GetString(1579356499), StringOps.ToText((object)Offsets[i]));
			row = StringOps.Concat(row, StringDecoder2.GetString(1580724794));
			row = StringOps.Concat(row, StringDecoder2.GetString(1579356820));
			row = StringOps.Concat(row, StringDecoder2.GetString(1579359612));
			row = StringOps.Concat(row, StringOps.ToText((object)id));
			row = StringOps.Concat(row, StringDecoder2.GetString(1580704052));
			row = StringOps.Concat(row, Labels[i]);
			row = StringOps.Concat(row, StringDecoder2.GetString(1579440918));
			result = StringOps.Concat(result, row);
		}
		return StringOps.Concat(result, StringDecoder2.GetString(1579367884));
	}

	public override object SetMember(string name, int hash, object value, bool flag) {
		switch (hash) {
			case 953646927:
				Labels = (DynamicArray<string>)DynamicArray<object>.ResolveObject<string>((IDynamicObject)value);
				return value;
			case 1368327342:
				Offsets = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
				return value;
			case 1612765994:
				Ids = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
				return value;
			default:
				return base.SetMember(name, hash, value, flag);
		}
	}

	public override object GetFlags(string name, int hash, bool first, bool second, bool third) {
		switch (hash) {
			case 649581134:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579397939), 649581134);
			case 918963578:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
			case 953646927:
				return Labels;
			case 1368327342:
				return Offsets;
			case 1612765994:
				return Ids;
			default:
				return base.GetFlags(name, hash, first, second, third);
		}
	}

	public override object Invoke(string name, int hash, object[] args) {
		switch (hash) {
			case 649581134:
				return StringOps.InvokeMember(this, name, args);
			case 918963578:
				AddEntry((Glyph2)args[0]);
				return null;
			default:
				return base.Invoke(name, hash, args);
		}
	}

	public override void SetHandler(DynamicArray<string> names) {
		names.Add(StringDecoder2.GetString(1579359491));
		names.Add(StringDecoder2.GetString(1579359529));
		names.Add(StringDecoder2.GetString(1579359537));
		base.SetHandler(names);
	}
}
