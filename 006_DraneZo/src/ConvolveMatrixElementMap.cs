/// <summary>
/// Exposes ConvolveMatrixElement as four numeric constants and twelve read-only members. Every
/// member follows one pattern: read an ElementReference property and return null when it is unset.
/// Otherwise it passes the reference with ckio() to ValueConverter.dygb and returns the dyfz()
/// result. Every registration passes a null setter with MemberKind.ReadOnly, so nothing here can
/// assign to the element. The namespace key and the first member key match those OffsetElementMap
/// uses.
/// </summary>
internal sealed class ConvolveMatrixElementMap : ElementBinding<ConvolveMatrixElement> {
	public ConvolveMatrixElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880869720);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880875790);
	}

	protected override void RegisterMembers(AttributeRegistry<ConvolveMatrixElement>.Builder builder) {
		// The four cxuj entries bind successive names to ejdp of 0, 1, 2 and 3. Each number is
		// written out, so reordering these lines does not renumber them.
		builder.cxuj(StringTable.zlf(-880869749), ejdp(0d));
		builder.cxuj(StringTable.zlf(-880869740), ejdp(1d));
		builder.cxuj(StringTable.zlf(-880869517), ejdp(2d));
		builder.cxuj(StringTable.zlf(-880869541), ejdp(3d));
		// The cast gives the null setter argument its delegate type. Together with
		// MemberKind.ReadOnly, it leaves the member without a setter.
		builder.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetIn1), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		// OrderX, OrderY and KernelMatrix use inline lambdas with the same null check and
		// conversion as the named getters below. The lambdas call ckio() on this instance when the
		// member is read, not when it is registered.
		builder.cxuh(StringTable.zlf(-880869597), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>((ConvolveMatrixElement element) => {
			ElementReference reference = element.OrderX;
			if (reference == null) {
				// Returning null here keeps an unset reference from reaching dygb, and the caller
				// gets null instead of a wrapped value.
				return null;
			}
			return ValueConverter.dygb(reference, ckio()).dyfz();
		}), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869570), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>((ConvolveMatrixElement element) => {
			ElementReference reference = element.OrderY;
			if (reference == null) {
				return null;
			}
			return ValueConverter.dygb(reference, ckio()).dyfz();
		}), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869619), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>((ConvolveMatrixElement element) => {
			ElementReference reference = element.KernelMatrix;
			if (reference == null) {
				return null;
			}
			return ValueConverter.dygb(reference, ckio()).dyfz();
		}), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869602), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetDivisor), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869396), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetBias), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869383), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetTargetX), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869385), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetTargetY), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869435), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetEdgeMode), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869422), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetKernelUnitLengthX), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869446), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetKernelUnitLengthY), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-880869502), MemberKind.ReadOnly, new System.Func<ConvolveMatrixElement, ScriptValue2>(GetPreserveAlpha), (System.Action<ConvolveMatrixElement, ScriptValue2>)null);
	}

	/// <summary>
	/// GetIn1 and the getters after it share one shape. A change to how references are converted
	/// must be repeated in each of them and in the three lambdas above.
	/// </summary>
	private ScriptValue2 GetIn1(ConvolveMatrixElement element) {
		ElementReference reference = element.In1;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetDivisor(ConvolveMatrixElement element) {
		ElementReference reference = element.Divisor;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetBias(ConvolveMatrixElement element) {
		ElementReference reference = element.Bias;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetTargetX(ConvolveMatrixElement element) {
		ElementReference reference = element.TargetX;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetTargetY(ConvolveMatrixElement element) {
		ElementReference reference = element.TargetY;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetEdgeMode(ConvolveMatrixElement element) {
		ElementReference reference = element.EdgeMode;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetKernelUnitLengthX(ConvolveMatrixElement element) {
		ElementReference reference = element.KernelUnitLengthX;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetKernelUnitLengthY(ConvolveMatrixElement element) {
		ElementReference reference = element.KernelUnitLengthY;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetPreserveAlpha(ConvolveMatrixElement element) {
		ElementReference reference = element.PreserveAlpha;
		if (reference == null) {
			return null;
		}
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}
}
