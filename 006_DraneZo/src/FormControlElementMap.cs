/// <summary>
/// Exposes eleven members of FormControlElement: nine read-write, plus Form and the type member as
/// read-only. Getters wrap the property with cxub, boxing the int and bool ones first. Setters
/// unwrap with apuz and use Convert.ChangeType to coerce to string, int or bool before assigning.
/// Form is the only member passed through ValueConverter, and it reads as null when the element has
/// no form reference.
/// </summary>
internal sealed class FormControlElementMap : ElementBinding<FormControlElement> {
	public FormControlElementMap(BindingContext context) : base(context) {
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName() {
		return StringTable.zlf(-880873980);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri() {
		return StringTable.zlf(-880878109);
	}

	protected override void RegisterMembers(AttributeRegistry<FormControlElement>.Builder builder) {
		builder.cxuh(StringTable.zlf(-880881459), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetDefaultValue), new System.Action<FormControlElement, ScriptValue2>(SetDefaultValue));
		builder.cxuh(StringTable.zlf(-880877740), MemberKind.ReadOnly, new System.Func<FormControlElement, ScriptValue2>(GetForm), (System.Action<FormControlElement, ScriptValue2>)null);
		// The AccessKey setter is an inline lambda rather than a named method, but it converts the
		// same way as the other string setters.
		builder.cxuh(StringTable.zlf(-880878115), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetAccessKey), new System.Action<FormControlElement, ScriptValue2>((FormControlElement element, ScriptValue2 value) => {
			element.AccessKey = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
		}));
		builder.cxuh(StringTable.zlf(-881151305), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetCols), new System.Action<FormControlElement, ScriptValue2>(SetCols));
		builder.cxuh(StringTable.zlf(-880877791), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetDisabled), new System.Action<FormControlElement, ScriptValue2>(SetDisabled));
		builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetName), new System.Action<FormControlElement, ScriptValue2>(SetName));
		builder.cxuh(StringTable.zlf(-880881302), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetReadOnly), new System.Action<FormControlElement, ScriptValue2>(SetReadOnly));
		builder.cxuh(StringTable.zlf(-880879700), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetRows), new System.Action<FormControlElement, ScriptValue2>(SetRows));
		builder.cxuh(StringTable.zlf(-880878179), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetTabIndex), new System.Action<FormControlElement, ScriptValue2>(SetTabIndex));
		// The type member uses the same key that StyleSheetRegistration registers first in zut.
		builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadOnly, new System.Func<FormControlElement, ScriptValue2>(GetTypeValue), (System.Action<FormControlElement, ScriptValue2>)null);
		builder.cxuh(StringTable.zlf(-881143530), MemberKind.ReadWrite, new System.Func<FormControlElement, ScriptValue2>(GetValue), new System.Action<FormControlElement, ScriptValue2>(SetValue));
	}

	private ScriptValue2 GetDefaultValue(FormControlElement element) {
		return cxub(element.DefaultValue);
	}

	private void SetDefaultValue(FormControlElement element, ScriptValue2 value) {
		// Converting to string turns a number or bool into its text form, for example 5 becomes
		// "5". A value ChangeType cannot handle throws before the assignment.
		element.DefaultValue = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
	}

	private ScriptValue2 GetForm(FormControlElement element) {
		ElementReference reference = element.Form;
		if (reference == null) {
			return null;
		}
		// When Form is null, the member reads as null and the converter is never called.
		return ValueConverter.dygb(reference, ckio()).dyfz();
	}

	private ScriptValue2 GetAccessKey(FormControlElement element) {
		return cxub(element.AccessKey);
	}

	private ScriptValue2 GetCols(FormControlElement element) {
		return cxub((object)element.Cols);
	}

	private void SetCols(FormControlElement element, ScriptValue2 value) {
		// ChangeType to int rounds a fractional double to the nearest integer, with halves going
		// to the even neighbour, so 2.5 gives 2. It throws on values outside the int range. Rows
		// and TabIndex behave the same.
		element.Cols = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
	}

	private ScriptValue2 GetDisabled(FormControlElement element) {
		return cxub((object)element.Disabled);
	}

	private void SetDisabled(FormControlElement element, ScriptValue2 value) {
		// A bool, a number (non-zero is true) or the text "true" or "false" in any case converts.
		// Anything else throws and Disabled keeps its value, and ReadOnly works the same way.
		element.Disabled = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
	}

	private ScriptValue2 GetName(FormControlElement element) {
		return cxub(element.Name);
	}

	private void SetName(FormControlElement element, ScriptValue2 value) {
		element.Name = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
	}

	private ScriptValue2 GetReadOnly(FormControlElement element) {
		return cxub((object)element.ReadOnly);
	}

	private void SetReadOnly(FormControlElement element, ScriptValue2 value) {
		element.ReadOnly = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
	}

	private ScriptValue2 GetRows(FormControlElement element) {
		return cxub((object)element.Rows);
	}

	private void SetRows(FormControlElement element, ScriptValue2 value) {
		element.Rows = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
	}

	private ScriptValue2 GetTabIndex(FormControlElement element) {
		return cxub((object)element.TabIndex);
	}

	private void SetTabIndex(FormControlElement element, ScriptValue2 value) {
		element.TabIndex = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
	}

	private ScriptValue2 GetTypeValue(FormControlElement element) {
		// Type is passed without an object cast, like the other string properties; only the int
		// and bool properties are boxed explicitly.
		return cxub(element.Type);
	}

	private ScriptValue2 GetValue(FormControlElement element) {
		return cxub(element.Value);
	}

	private void SetValue(FormControlElement element, ScriptValue2 value) {
		element.Value = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
	}
}
