/// <summary>
/// Exposes In1, Dx and Dy of OffsetElement as read-only members. Each one converts its
/// ElementReference through ValueConverter.dygb with ckio() and returns null when the reference is
/// unset. The namespace key and the In1 key are the same as in ConvolveMatrixElementMap.
/// </summary>
internal sealed class OffsetElementMap : ElementBinding<OffsetElement> {
	public OffsetElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880870750);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880875790);
	}

	protected override void RegisterMembers(AttributeRegistry<OffsetElement>.Builder builder) {
		// A null setter with MemberKind.ReadOnly means none of the three members can be assigned
		// through this binding.
		builder.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, new System.Func<OffsetElement, ScriptValue2>(GetIn1), (System.Action<OffsetElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880871233), MemberKind.ReadOnly, new System.Func<OffsetElement, ScriptValue2>(GetDx), (System.Action<OffsetElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880871242), MemberKind.ReadOnly, new System.Func<OffsetElement, ScriptValue2>(GetDy), (System.Action<OffsetElement, ScriptValue2>)null);
	}

	private ScriptValue2 GetIn1(OffsetElement element) {
		ElementReference reference = element.In1;
		// This guard returns null before dygb is reached, and GetDx and GetDy repeat the same
		// check.
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetDx(OffsetElement element) {
		ElementReference reference = element.Dx;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetDy(OffsetElement element) {
		ElementReference reference = element.Dy;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}
}
