internal sealed partial class FilterAttributeMapper : ElementDescriptorBase {
	/// <summary>
	/// The described type is set once in the type initializer and returned by ValueType.
	/// </summary>
	static FilterAttributeMapper() {
		FilterAttributeMapper.elementType = typeof(FilterElement2);
	}

	/// <summary>
	/// Three read-write attributes are registered; the last two identifiers are shared with the
	/// other element mappers.
	/// </summary>
	public override void RegisterAttributes() {
		this.RegisterAttribute(ResourceStrings.GetString(990416495), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ValueType() {
		return FilterAttributeMapper.elementType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType() {
		return ElementSupport.ElementType;
	}
}
