internal sealed class StyleBinding : IBlockSource {
	private StyleSet binding;

	public StyleSet GetBinding() {
		return binding;
	}

	public void SetBinding(StyleSet value) {
		binding = value;
	}

	/// <summary>
	/// Exposes the binding as one named slot, which is null until SetBinding is called. There are
	/// never any child blocks.
	/// </summary>
	public AttributeItem[] GetSlots() {
		AttributeItem[] array = new AttributeItem[1];
		array[0] = new AttributeItem(StringTable.Get(391543405), binding);
		return array;
	}

	public ChildItem[] GetBlocks() {
		return new ChildItem[0];
	}
}
