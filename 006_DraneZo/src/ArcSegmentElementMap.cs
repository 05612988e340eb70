/// <summary>
/// Exposes seven properties of ArcElement as read-write members. RegisterMembers adds each one
/// under a key from StringTable.zlf with a getter and a setter. Getters box the property and wrap
/// it with cxub. Setters unwrap with apuz and use Convert.ChangeType to coerce the result to float
/// for X, Y, R1, R2 and Angle, and to bool for the two flags. ElementName and NamespaceUri give the
/// strings this binding is matched under, and YAttributeMap returns the same namespace key.
/// </summary>
internal sealed class ArcSegmentElementMap : ElementBinding<ArcElement> {
	public ArcSegmentElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880900032);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880900055);
	}

	/// <summary>
	/// Each line is one ReadWrite registration. The Y key here is the same one YAttributeMap
	/// registers as its only member.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<ArcElement>.Builder builder) {
		builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetX), new System.Action<ArcElement, ScriptValue2>(SetX));
		builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetY), new System.Action<ArcElement, ScriptValue2>(SetY));
		builder.cxuh(StringTable.zlf(-880900040), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetR1), new System.Action<ArcElement, ScriptValue2>(SetR1));
		builder.cxuh(StringTable.zlf(-880900045), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetR2), new System.Action<ArcElement, ScriptValue2>(SetR2));
		builder.cxuh(StringTable.zlf(-881193882), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetAngle), new System.Action<ArcElement, ScriptValue2>(SetAngle));
		builder.cxuh(StringTable.zlf(-880900086), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetLargeArcFlag), new System.Action<ArcElement, ScriptValue2>(SetLargeArcFlag));
		builder.cxuh(StringTable.zlf(-880900065), MemberKind.ReadWrite, new System.Func<ArcElement, ScriptValue2>(GetSweepFlag), new System.Action<ArcElement, ScriptValue2>(SetSweepFlag));
	}

	private ScriptValue2 GetX(ArcElement element) {
		// The explicit object cast boxes the float before it goes to cxub. The other value-type
		// getters do the same.
		return cxub((object)element.X);
	}

	private void SetX(ArcElement element, ScriptValue2 value) {
		// If the unwrapped value can't become a float, ChangeType throws before the assignment, so
		// X keeps its old value.
		element.X = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetY(ArcElement element) {
		return cxub((object)element.Y);
	}

	private void SetY(ArcElement element, ScriptValue2 value) {
		element.Y = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetR1(ArcElement element) {
		return cxub((object)element.R1);
	}

	private void SetR1(ArcElement element, ScriptValue2 value) {
		element.R1 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetR2(ArcElement element) {
		return cxub((object)element.R2);
	}

	private void SetR2(ArcElement element, ScriptValue2 value) {
		element.R2 = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetAngle(ArcElement element) {
		return cxub((object)element.Angle);
	}

	private void SetAngle(ArcElement element, ScriptValue2 value) {
		element.Angle = (float)System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetLargeArcFlag(ArcElement element) {
		return cxub((object)element.LargeArcFlag);
	}

	private void SetLargeArcFlag(ArcElement element, ScriptValue2 value) {
		// Conversion to bool accepts a bool, a number (non-zero is true) or the text "True" or
		// "False". Anything else throws and leaves the flag unchanged.
		element.LargeArcFlag = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
	}

	private ScriptValue2 GetSweepFlag(ArcElement element) {
		return cxub((object)element.SweepFlag);
	}

	private void SetSweepFlag(ArcElement element, ScriptValue2 value) {
		element.SweepFlag = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
	}
}
