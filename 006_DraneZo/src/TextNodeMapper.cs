/// <summary>
/// Publishes a character-data node's text to scripts as a read-write text property, a read-only
/// length, and five methods that read or edit a span of the text. Each handler unwraps its script
/// arguments into .NET values and calls the matching operation on the node. For reads, it wraps the
/// result back through WrapValue.
/// </summary>
internal sealed class TextNodeMapper : StylePropertyGroupBase<CharacterData> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990685281);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990599669);
	}

	protected override void DefineProperties(PropertyCollectionBase<CharacterData>.PropertyRegistrar registrar) {
		// The setter goes through ToPrimitive and Convert.ChangeType, so a script number is stored
		// as its string form rather than rejected.
		registrar.DefineProperty(ResourceStrings.GetString(990439798), ValueKind.ReadWrite, new PropertyGetter<CharacterData, CssValue>(this.GetData), new PropertySetter<CharacterData, CssValue>(this.SetData));
		registrar.DefineProperty(ResourceStrings.GetString(990444809), ValueKind.ReadOnly, new PropertyGetter<CharacterData, CssValue>(this.GetLength), null);
		registrar.DefineMethod(ResourceStrings.GetString(990685277), new MethodDelegate<CharacterData, CssValue[], CssValue>(this.SubstringData));
		// Only the substring method returns a value; the four editing methods are registered with
		// setter-shaped delegates and so hand nothing back to the script.
		registrar.DefineMethod(ResourceStrings.GetString(990685257), new PropertySetter<CharacterData, CssValue[]>(this.AppendData));
		registrar.DefineMethod(ResourceStrings.GetString(990685370), new PropertySetter<CharacterData, CssValue[]>(this.InsertData));
		registrar.DefineMethod(ResourceStrings.GetString(990685355), new PropertySetter<CharacterData, CssValue[]>(this.DeleteData));
		registrar.DefineMethod(ResourceStrings.GetString(990685316), new PropertySetter<CharacterData, CssValue[]>(this.ReplaceData));
	}

	private CssValue GetData(CharacterData node) {
		return this.WrapValue(node.Data);
	}

	private void SetData(CharacterData node, CssValue value) {
		node.Data = (string) System.Convert.ChangeType(value.ToPrimitive(), typeof(string));
	}

	private CssValue GetLength(CharacterData node) {
		return this.WrapValue(node.Length);
	}

	private CssValue SubstringData(CharacterData node, CssValue[] args) {
		// Index and count go through Convert.ChangeType, which rounds a fractional number to the
		// nearest even integer: 2.5 becomes 2 and 3.5 becomes 4.
		int index = (int) System.Convert.ChangeType(args[0].Unwrap(), typeof(int));
		int count = (int) System.Convert.ChangeType(args[1].Unwrap(), typeof(int));
		string str = node.SubstringData(index, count);
		return this.WrapValue(str);
	}

	private void AppendData(CharacterData node, CssValue[] args) {
		// A plain cast is used here, unlike for the numeric arguments, so an argument that does
		// not unwrap to a string throws InvalidCastException.
		string value = (string) args[0].Unwrap();
		node.AppendData(value);
	}

	private void InsertData(CharacterData node, CssValue[] args) {
		int offset = (int) System.Convert.ChangeType(args[0].Unwrap(), typeof(int));
		string str = (string) args[1].Unwrap();
		node.InsertData(offset, str);
	}

	private void DeleteData(CharacterData node, CssValue[] args) {
		int startIndex = (int) System.Convert.ChangeType(args[0].Unwrap(), typeof(int));
		int count = (int) System.Convert.ChangeType(args[1].Unwrap(), typeof(int));
		node.DeleteData(startIndex, count);
	}

	private void ReplaceData(CharacterData node, CssValue[] args) {
		int offset = (int) System.Convert.ChangeType(args[0].Unwrap(), typeof(int));
		int count = (int) System.Convert.ChangeType(args[1].Unwrap(), typeof(int));
		string str = (string) args[2].Unwrap();
		node.ReplaceData(offset, count, str);
	}
}
