internal sealed partial class TransformAttributeMapper : ElementDescriptorBase {
	/// <summary>
	/// The type initializer sets the described type to GradientElement, which ValueType returns;
	/// BaseType points at the shared element base.
	/// </summary>
	static TransformAttributeMapper() {
		TransformAttributeMapper.elementType = typeof(GradientElement);
	}

	public override void RegisterAttributes() {
		// Seven read-write attributes are registered by resource-string name; two of the
		// identifiers are ones the text, filter and reference mappers also register.
		this.RegisterAttribute(ResourceStrings.GetString(990063819), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990430108), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990690313), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990063418), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990063381), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ValueType() {
		return TransformAttributeMapper.elementType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType() {
		return ElementSupport.ElementType;
	}
}
