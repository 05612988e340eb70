internal sealed partial class PropertyAccessor : AccessorBase {
	static PropertyAccessor() { accessorType = typeof(AccessorKind); }
	public override void RegisterMappings() {
		AddProperty(StringTable.Get(620724619), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619642690), BindingKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return accessorType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}

	/// <summary>
	/// Reads return at once with the wrapped name, label or format. Writes set one of those three
	/// from the first argument's string and then pass the same name on to the base class. A name
	/// that is neither a read nor a write throws ProxyException and never reaches the base.
	/// </summary>
	protected override Attribute ExecuteOperation(string name, Attribute target, Attribute[] arguments) {
		AccessorKind accessor = (AccessorKind)target.GetTarget();
		if (name == StringTable.Get(620724635) || name == StringTable.Get(619063176))
			return Wrap(accessor.GetName());
		if (name == StringTable.Get(620724595))
			return Wrap(accessor.GetLabel());
		if (name == StringTable.Get(620724575))
			return Wrap(accessor.GetFormat());

		if (name == StringTable.Get(620724591) || name == StringTable.Get(619063192))
			accessor.SetName(arguments[0].ToString());
		else if (name == StringTable.Get(620724545))
			accessor.SetLabel(arguments[0].ToString());
		else if (name == StringTable.Get(620724513))
			accessor.SetFormat(arguments[0].ToString());
		else
			throw new ProxyException(StringTable.Get(620724531));

		return base.ExecuteOperation(name, target, arguments);
	}
}
