internal sealed partial class ReferenceAttributeMapper : ElementDescriptorBase {
	/// <summary>
	/// The described type is set once in the type initializer and returned by ValueType.
	/// </summary>
	static ReferenceAttributeMapper() {
		ReferenceAttributeMapper.elementType = typeof(ReferenceObject);
	}

	public override void RegisterAttributes() {
		// All attributes are read-write and named through ResourceStrings; the list includes
		// identifiers also used by the text, filter and transform mappers.
		this.RegisterAttribute(ResourceStrings.GetString(990261335), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107941), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990678469), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990437285), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990063975), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107759), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107740), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107719), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107722), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990107837), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990097068), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990261446), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109036), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990492677), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990433282), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990429507), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990437358), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990437339), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990261446), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ValueType() {
		return ReferenceAttributeMapper.elementType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType() {
		return ElementSupport.ElementType;
	}

	/// <summary>
	/// Handles the reference read and write calls itself and passes every other name to the base
	/// class unchanged.
	/// </summary>
	protected override AttributeNode InvokeMethod(string name, AttributeNode target, AttributeNode[] arguments) {
		// The target is unwrapped and cast to the described type before any name is compared, so a
		// target of another type fails even for names the base would handle.
		ReferenceObject reference = (ReferenceObject) target.Unwrap();
		// Two different names lead to the read, and two others lead to the write.
		if (name == ResourceStrings.GetString(990261319) || name == ResourceStrings.GetString(990252853)) {
			if (reference.GetReference() != null)
				return this.CreateString(reference.GetReference());
			return this.CreateNull();
		}
		if (name == ResourceStrings.GetString(990261427) || name == ResourceStrings.GetString(990252832)) {
			// The first argument is converted with ToString and stored; the call returns
			// undefined.
			reference.SetReference(arguments[0].ToString());
			return this.CreateUndefined();
		}
		// Names matched by neither branch go to the base implementation with the same target and
		// arguments.
		return base.InvokeMethod(name, target, arguments);
	}
}
