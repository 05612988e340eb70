/*
 * Exposes an input element's properties to script through a binding: DefineProperties registers
 * one named entry per property, pairing a getter that wraps the element's value in a BindingValue
 * with a setter that converts an incoming BindingValue back to the property's type and assigns it.
 * Strings, booleans and integers go through Convert.ChangeType. The form and files getters instead
 * return DOM node wrappers built by ValueConverter, or null when there is no node.
 */
using System;

internal sealed class HtmlInputElementBinding : BindingBase<HtmlInputElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTypeName()
	{
		return StringTable.Get(-74627445);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetBaseTypeName()
	{
		return StringTable.Get(-74625644);
	}

	/// <summary>
	/// Each AddProperty call binds a StringTable name to an access kind, a getter and a setter, in
	/// the order listed here. Files is the only entry in this method registered with ValueKind.Read
	/// and a null setter; every other entry here is read/write.
	/// </summary>
	protected override void DefineProperties(BindingContext<HtmlInputElement>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.Get(-74627406), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetDefaultValue), new Action<HtmlInputElement, BindingValue>(this.SetDefaultValue));
		builder.AddProperty(StringTable.Get(-74627423), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetDefaultChecked), new Action<HtmlInputElement, BindingValue>(this.SetDefaultChecked));
		builder.AddProperty(StringTable.Get(-74625957), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetForm), new Action<HtmlInputElement, BindingValue>(this.SetForm));
		builder.AddProperty(StringTable.Get(-74627382), ValueKind.Read, new Func<HtmlInputElement, BindingValue>(this.GetFiles), null);
		builder.AddProperty(StringTable.Get(-74627386), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetAccept), new Action<HtmlInputElement, BindingValue>(this.SetAccept));
		builder.AddProperty(StringTable.Get(-74625630), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetAccessKey), new Action<HtmlInputElement, BindingValue>(this.SetAccessKey));
		builder.AddProperty(StringTable.Get(-74625748), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetAlign), new Action<HtmlInputElement, BindingValue>(this.SetAlign));
		// Alt and MaxLength are read through inline lambdas that call CreateValue on the element
		// directly rather than through named getter methods.
		builder.AddProperty(StringTable.Get(-74927994), ValueKind.ReadWrite, (HtmlInputElement element) => this.CreateValue(element.Alt), new Action<HtmlInputElement, BindingValue>(this.SetAlt));
		builder.AddProperty(StringTable.Get(-74627341), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetChecked), new Action<HtmlInputElement, BindingValue>(this.SetChecked));
		builder.AddProperty(StringTable.Get(-74625962), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetDisabled), new Action<HtmlInputElement, BindingValue>(this.SetDisabled));
		builder.AddProperty(StringTable.Get(-74896119), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetList), new Action<HtmlInputElement, BindingValue>(this.SetList));
		builder.AddProperty(StringTable.Get(-74627347), ValueKind.ReadWrite, (HtmlInputElement element) => this.CreateValue(element.MaxLength), new Action<HtmlInputElement, BindingValue>(this.SetMaxLength));
		builder.AddProperty(StringTable.Get(-74890262), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetName), new Action<HtmlInputElement, BindingValue>(this.SetName));
		builder.AddProperty(StringTable.Get(-74627555), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetReadOnly), new Action<HtmlInputElement, BindingValue>(this.SetReadOnly));
		builder.AddProperty(StringTable.Get(-74891450), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetSize), new Action<HtmlInputElement, BindingValue>(this.SetSize));
		builder.AddProperty(StringTable.Get(-74895094), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetSrc), new Action<HtmlInputElement, BindingValue>(this.SetSrc));
		builder.AddProperty(StringTable.Get(-74625566), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetTabIndex), new Action<HtmlInputElement, BindingValue>(this.SetTabIndex));
		builder.AddProperty(StringTable.Get(-74876735), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetTypeValue), new Action<HtmlInputElement, BindingValue>(this.SetTypeValue));
		builder.AddProperty(StringTable.Get(-74627426), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetUseMap), new Action<HtmlInputElement, BindingValue>(this.SetUseMap));
		builder.AddProperty(StringTable.Get(-74890011), ValueKind.ReadWrite, new Func<HtmlInputElement, BindingValue>(this.GetValue), new Action<HtmlInputElement, BindingValue>(this.SetValue));
	}

	private BindingValue GetDefaultValue(HtmlInputElement element)
	{
		return this.CreateValue(element.DefaultValue);
	}

	private void SetDefaultValue(HtmlInputElement element, BindingValue value)
	{
		// Convert.ChangeType to string uses the value's string conversion, so a number 5 arrives
		// as "5"; a null value yields a null string rather than an exception.
		element.DefaultValue = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetDefaultChecked(HtmlInputElement element)
	{
		return this.CreateValue(element.DefaultChecked);
	}

	private void SetDefaultChecked(HtmlInputElement element, BindingValue value)
	{
		// Conversion to bool follows Convert rules: a number maps to false only when zero, a
		// string must read "True" or "False" ignoring case or a FormatException is thrown, and a
		// null value throws InvalidCastException because bool is a value type.
		element.DefaultChecked = (bool)Convert.ChangeType(value.GetValue(), typeof(bool));
	}

	/// <summary>
	/// An element with no form returns null rather than a wrapped value; otherwise the node is
	/// wrapped with the binding's current context so script receives a bound DOM object.
	/// </summary>
	private BindingValue GetForm(HtmlInputElement element)
	{
		DomNode2 node = element.Form;
		if (node != null)
		{
			return ValueConverter.Create(node, GetContext()).ToBindingValue();
		}
		return null;
	}

	private void SetForm(HtmlInputElement element, BindingValue value)
	{
		// The native object is cast directly, so a value whose native object is not a FormElement2
		// throws InvalidCastException instead of being ignored.
		element.Form = (FormElement2)value.ToNativeObject();
	}

	private BindingValue GetFiles(HtmlInputElement element)
	{
		// The as-cast yields null both when Files is null and when it is not a DomNode2, and
		// either case returns null to the caller.
		DomNode2 node = (object)element.Files as DomNode2;
		if (node != null)
		{
			return ValueConverter.Create(node, GetContext()).ToBindingValue();
		}
		return null;
	}

	private BindingValue GetAccept(HtmlInputElement element)
	{
		return this.CreateValue(element.Accept);
	}

	private void SetAccept(HtmlInputElement element, BindingValue value)
	{
		element.Accept = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetAccessKey(HtmlInputElement element)
	{
		return this.CreateValue(element.AccessKey);
	}

	private void SetAccessKey(HtmlInputElement element, BindingValue value)
	{
		element.AccessKey = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetAlign(HtmlInputElement element)
	{
		return this.CreateValue(element.Align);
	}

	private void SetAlign(HtmlInputElement element, BindingValue value)
	{
		element.Align = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetAlt(HtmlInputElement element)
	{
		return this.CreateValue(element.Alt);
	}

	private void SetAlt(HtmlInputElement element, BindingValue value)
	{
		element.Alt = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetChecked(HtmlInputElement element)
	{
		return this.CreateValue(element.Checked);
	}

	private void SetChecked(HtmlInputElement element, BindingValue value)
	{
		// Checked and DefaultChecked are separate entries that share the same bool conversion
		// rules.
		element.Checked = (bool)Convert.ChangeType(value.GetValue(), typeof(bool));
	}

	private BindingValue GetDisabled(HtmlInputElement element)
	{
		return this.CreateValue(element.Disabled);
	}

	private void SetDisabled(HtmlInputElement element, BindingValue value)
	{
		element.Disabled = (bool)Convert.ChangeType(value.GetValue(), typeof(bool));
	}

	private BindingValue GetList(HtmlInputElement element)
	{
		return this.CreateValue(element.List);
	}

	private void SetList(HtmlInputElement element, BindingValue value)
	{
		element.List = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetMaxLength(HtmlInputElement element)
	{
		return this.CreateValue(element.MaxLength);
	}

	private void SetMaxLength(HtmlInputElement element, BindingValue value)
	{
		// Conversion to int rounds a fractional number to the nearest even integer, so 2.5 becomes
		// 2 and 3.7 becomes 4; a numeric string is parsed, and a value outside the int range
		// throws OverflowException.
		element.MaxLength = (int)Convert.ChangeType(value.GetValue(), typeof(int));
	}

	private BindingValue GetName(HtmlInputElement element)
	{
		return this.CreateValue(element.Name);
	}

	private void SetName(HtmlInputElement element, BindingValue value)
	{
		element.Name = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetReadOnly(HtmlInputElement element)
	{
		return this.CreateValue(element.ReadOnly);
	}

	private void SetReadOnly(HtmlInputElement element, BindingValue value)
	{
		element.ReadOnly = (bool)Convert.ChangeType(value.GetValue(), typeof(bool));
	}

	private BindingValue GetSize(HtmlInputElement element)
	{
		return this.CreateValue(element.Size);
	}

	private void SetSize(HtmlInputElement element, BindingValue value)
	{
		// Size uses the same int conversion and rounding as MaxLength.
		element.Size = (int)Convert.ChangeType(value.GetValue(), typeof(int));
	}

	private BindingValue GetSrc(HtmlInputElement element)
	{
		return this.CreateValue(element.Src);
	}

	private void SetSrc(HtmlInputElement element, BindingValue value)
	{
		element.Src = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetTabIndex(HtmlInputElement element)
	{
		return this.CreateValue(element.TabIndex);
	}

	private void SetTabIndex(HtmlInputElement element, BindingValue value)
	{
		// TabIndex uses the same int conversion, so a negative number such as -1 passes through
		// unchanged.
		element.TabIndex = (int)Convert.ChangeType(value.GetValue(), typeof(int));
	}

	/// <summary>
	/// Reads the element's Type property; its StringTable key is the same one ItemProviderBinding
	/// uses for its rule-type entry.
	/// </summary>
	private BindingValue GetTypeValue(HtmlInputElement element)
	{
		return this.CreateValue(element.Type);
	}

	private void SetTypeValue(HtmlInputElement element, BindingValue value)
	{
		element.Type = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetUseMap(HtmlInputElement element)
	{
		return this.CreateValue(element.UseMap);
	}

	private void SetUseMap(HtmlInputElement element, BindingValue value)
	{
		element.UseMap = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private BindingValue GetValue(HtmlInputElement element)
	{
		return this.CreateValue(element.Value);
	}

	private void SetValue(HtmlInputElement element, BindingValue value)
	{
		// This setter writes only Value; DefaultValue is bound through its own entry near the top
		// of DefineProperties.
		element.Value = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}
}
