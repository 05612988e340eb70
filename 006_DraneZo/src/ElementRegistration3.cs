internal sealed partial class ElementRegistration3 : ElementDescriptorBase {

	/// <summary>
	/// Registers four attribute names, all with default flags. The last two are the same resource
	/// strings that MethodDispatcher registers.
	/// </summary>
	public override void RegisterAttributes() {
		RegisterAttribute(ResourceStrings.GetString(990108986), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990682967), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.Default);
		RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.Default);
	}

	public override System.Type ElementType() {
		return elementType;
	}

	protected override System.Type BaseType() {
		return ElementSupport.DefaultBaseType;
	}

	/// <summary>
	/// The static constructor sets elementType once, before first use, so ElementType always
	/// returns typeof(ScriptElement3).
	/// </summary>
	static ElementRegistration3() {
		elementType = typeof(ScriptElement3);
	}
}
