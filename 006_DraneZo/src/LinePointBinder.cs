/// <summary>
/// Exposes a line element's two end points to scripts as four float properties that can be read and
/// written. Getters wrap the current coordinate with CreateValue. Setters convert the assigned
/// value to float before storing it.
/// </summary>
internal sealed class LinePointBinder : StylePropertyGroupBase<LineElement> {

	public override string ElementName() {
		return ResourceStrings.GetString(990701717);
	}

	public override string ElementNamespace() {
		return ResourceStrings.GetString(990702064);
	}

	/// <summary>
	/// Each coordinate has its own getter and setter pair, registered as ReadWrite.
	/// </summary>
	protected override void BindProperties(PropertyCollectionBase<LineElement>.PropertyRegistrar registrar) {
		registrar.AddProperty(ResourceStrings.GetString(990437358), ValueKind.ReadWrite, new PropertyGetter<LineElement, CssValue>(GetX), new PropertySetter<LineElement, CssValue>(SetX));
		registrar.AddProperty(ResourceStrings.GetString(990437339), ValueKind.ReadWrite, new PropertyGetter<LineElement, CssValue>(GetY), new PropertySetter<LineElement, CssValue>(SetY));
		registrar.AddProperty(ResourceStrings.GetString(990425726), ValueKind.ReadWrite, new PropertyGetter<LineElement, CssValue>(GetX2), new PropertySetter<LineElement, CssValue>(SetX2));
		registrar.AddProperty(ResourceStrings.GetString(990679270), ValueKind.ReadWrite, new PropertyGetter<LineElement, CssValue>(GetY2), new PropertySetter<LineElement, CssValue>(SetY2));
	}

	private CssValue GetX(LineElement element) {
		return CreateValue(element.X);
	}

	private void SetX(LineElement element, CssValue value) {
		// Convert.ChangeType returns a boxed float, and the cast unboxes it. For example, the
		// string "2.5" becomes 2.5f, parsed with the current culture; text that is not numeric
		// throws FormatException.
		element.X = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
	}

	private CssValue GetY(LineElement element) {
		return CreateValue(element.Y);
	}

	private void SetY(LineElement element, CssValue value) {
		element.Y = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
	}

	private CssValue GetX2(LineElement element) {
		return CreateValue(element.X2);
	}

	private void SetX2(LineElement element, CssValue value) {
		// X2 and Y2 go through the same float conversion as X and Y, so a value out of float range
		// throws OverflowException.
		element.X2 = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
	}

	private CssValue GetY2(LineElement element) {
		return CreateValue(element.Y2);
	}

	private void SetY2(LineElement element, CssValue value) {
		element.Y2 = (float)System.Convert.ChangeType(value.ToObject(), typeof(float));
	}
}
