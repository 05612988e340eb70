/// <summary>
/// Gives scripts read access to a convolution element through four numeric constants and a set of
/// read-only properties, each backed by one of the element's values. Every getter follows one
/// pattern: it reads the value and returns a null script value when it is absent. Otherwise it
/// wraps the value with CollectionWrapperFactory in the current context and converts the wrapper
/// with ToCssValue. No setters are registered, so this group gives scripts no way to write these
/// values.
/// </summary>
internal sealed class ConvolveMatrixMapper : StylePropertyGroupBase<ConvolveMatrixElement> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990681713);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string CategoryName() {
		return ResourceStrings.GetString(990675499);
	}

	protected override void DefineProperties(PropertyCollectionBase<ConvolveMatrixElement>.PropertyRegistrar registrar) {
		// The four constants carry the numbers 0 through 3; they are fixed values and do not
		// depend on any element.
		registrar.DefineConstant(ResourceStrings.GetString(990681682), this.CreateNumber(0.0));
		registrar.DefineConstant(ResourceStrings.GetString(990681781), this.CreateNumber(1.0));
		registrar.DefineConstant(ResourceStrings.GetString(990681770), this.CreateNumber(2.0));
		registrar.DefineConstant(ResourceStrings.GetString(990681730), this.CreateNumber(3.0));
		// Each property pairs a resource-string name with one getter and a null setter, which is
		// what makes it read-only.
		registrar.DefineProperty(ResourceStrings.GetString(990682598), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetIn1), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681850), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetOrderX), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681839), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetOrderY), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681820), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetKernelMatrix), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681807), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetDivisor), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681405), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetBias), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681376), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetTargetX), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681366), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetTargetY), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681348), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetEdgeMode), null);
		// This property uses an inline lambda instead of a named method, but follows the same
		// steps as the named getters below.
		registrar.DefineProperty(ResourceStrings.GetString(990681355), ValueKind.ReadOnly, (PropertyGetter<ConvolveMatrixElement, CssValue>) (element => {
			FormInfo kernelUnitLengthX = element.KernelUnitLengthX;
			// An absent value yields a null script value and no wrapper is built.
			if (kernelUnitLengthX == null)
				return (CssValue) null;
			// GetContext is called at read time, so each wrap uses the context current when the
			// script reads the property.
			return CollectionWrapperFactory.Wrap(kernelUnitLengthX, this.GetContext()).ToCssValue();
		}), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681443), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetKernelUnitLengthY), null);
		registrar.DefineProperty(ResourceStrings.GetString(990681435), ValueKind.ReadOnly, new PropertyGetter<ConvolveMatrixElement, CssValue>(this.GetPreserveAlpha), null);
	}

	/// <summary>
	/// Returns the element's In1 value wrapped for scripts, or null when the element has none.
	/// </summary>
	private CssValue GetIn1(ConvolveMatrixElement element) {
		FormInfo in1 = element.In1;
		if (in1 == null)
			return (CssValue) null;
		// A fresh wrapper is created on every read; nothing here caches it between calls.
		return CollectionWrapperFactory.Wrap(in1, this.GetContext()).ToCssValue();
	}

	private CssValue GetOrderX(ConvolveMatrixElement element) {
		FormInfo x = element.OrderX;
		if (x == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(x, this.GetContext()).ToCssValue();
	}

	private CssValue GetOrderY(ConvolveMatrixElement element) {
		FormInfo y = element.OrderY;
		if (y == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(y, this.GetContext()).ToCssValue();
	}

	/// <summary>
	/// The kernel matrix reaches the wrapper as a single FormInfo; it is not split into entries
	/// here.
	/// </summary>
	private CssValue GetKernelMatrix(ConvolveMatrixElement element) {
		FormInfo kernelMatrix = element.KernelMatrix;
		if (kernelMatrix == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(kernelMatrix, this.GetContext()).ToCssValue();
	}

	private CssValue GetDivisor(ConvolveMatrixElement element) {
		FormInfo divisor = element.Divisor;
		if (divisor == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(divisor, this.GetContext()).ToCssValue();
	}

	private CssValue GetBias(ConvolveMatrixElement element) {
		FormInfo bias = element.Bias;
		if (bias == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(bias, this.GetContext()).ToCssValue();
	}

	private CssValue GetTargetX(ConvolveMatrixElement element) {
		FormInfo targetX = element.TargetX;
		if (targetX == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(targetX, this.GetContext()).ToCssValue();
	}

	private CssValue GetTargetY(ConvolveMatrixElement element) {
		FormInfo targetY = element.TargetY;
		if (targetY == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(targetY, this.GetContext()).ToCssValue();
	}

	/// <summary>
	/// Edge mode is wrapped like the numeric values; the mapper does not interpret its content.
	/// </summary>
	private CssValue GetEdgeMode(ConvolveMatrixElement element) {
		FormInfo edgeMode = element.EdgeMode;
		if (edgeMode == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(edgeMode, this.GetContext()).ToCssValue();
	}

	/// <summary>
	/// Only the Y kernel unit length has a named getter; the X counterpart is the inline lambda
	/// registered above.
	/// </summary>
	private CssValue GetKernelUnitLengthY(ConvolveMatrixElement element) {
		FormInfo kernelUnitLengthY = element.KernelUnitLengthY;
		if (kernelUnitLengthY == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(kernelUnitLengthY, this.GetContext()).ToCssValue();
	}

	private CssValue GetPreserveAlpha(ConvolveMatrixElement element) {
		FormInfo preserveAlpha = element.PreserveAlpha;
		if (preserveAlpha == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(preserveAlpha, this.GetContext()).ToCssValue();
	}
}
