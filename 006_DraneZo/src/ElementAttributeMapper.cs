internal sealed partial class ElementAttributeMapper : ElementDescriptorBase {
	/// <summary>
	/// The type initializer sets the described element type once; ValueType returns it, while
	/// BaseType names the shared element base.
	/// </summary>
	static ElementAttributeMapper() {
		ElementAttributeMapper.elementType = typeof(TextElement);
	}

	public override void RegisterAttributes() {
		// Seven read-write attributes are registered under names looked up from ResourceStrings;
		// several of these identifiers are also registered by the filter, transform and reference
		// mappers.
		this.RegisterAttribute(ResourceStrings.GetString(990437285), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109036), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990429507), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990437358), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990437339), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ValueType() {
		return ElementAttributeMapper.elementType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType() {
		return ElementSupport.ElementType;
	}
}
