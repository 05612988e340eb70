using System;

/// <summary>
/// Exposes FormElement2 to script: DefineMappings registers two read-only properties, six
/// read-write string properties and two methods, routing each to a getter or setter on this class
/// or to an inline delegate. Getters wrap element values with fazb, or convert a DomNode2 through
/// ValueConverter. Setters coerce the incoming value to string before assigning it, and the two
/// methods ignore their arguments and call into the element.
/// </summary>
internal sealed class HtmlFormElementMap: BindingBase<FormElement2>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74627930);
		}
	}

	public override string NamespaceUri
	{
		get
		{
			return StringTable.xmn(-74625644);
		}
	}

	protected override void DefineMappings(BindingContext<FormElement2>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74627896), ValueKind.ReadOnly, GetElements, null);
		builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, GetLength, null);
		builder.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, GetName, SetName);
		builder.fazh(StringTable.xmn(-74627845), ValueKind.ReadWrite, GetAcceptCharset, SetAcceptCharset);
		builder.fazh(StringTable.xmn(-74627857), ValueKind.ReadWrite, GetAction, SetAction);
		// Enctype and Target use inline delegates that work the same way as the named pairs, such
		// as GetName and SetName.
		builder.fazh(StringTable.xmn(-74628072), ValueKind.ReadWrite, delegate(FormElement2 element)
										{
											return  fazb(element.Enctype);
										}, delegate(FormElement2 element, BindingValue value){
															element.Enctype = ((System.String)System.Convert.ChangeType(value.abdk(), typeof(System.String)));
														});
		builder.fazh(StringTable.xmn(-74628086), ValueKind.ReadWrite, GetMethod, SetMethod);
		builder.fazh(StringTable.xmn(-74626393), ValueKind.ReadWrite, delegate(FormElement2 element)
										{
											return  fazb(element.Target);
										}, delegate(FormElement2 element, BindingValue value){
															element.Target = ((System.String)System.Convert.ChangeType(value.abdk(), typeof(System.String)));
														});
		builder.fazg(StringTable.xmn(-74627839), SubmitForm);
		builder.fazg(StringTable.xmn(-74627626), ResetForm);
	}

	private BindingValue GetElements(FormElement2 element)
	{
		DomNode2 elements = element.Elements;
		// A missing elements node gives null rather than a converted value.
		if (elements == null)
			return null;
		return ValueConverter.cill(elements, bybm()).cilj();
	}

	private BindingValue GetLength(FormElement2 element)
	{
		return fazb((object)element.Length);
	}

	private BindingValue GetName(FormElement2 element)
	{
		return fazb(element.Name);
	}

	private void SetName(FormElement2 element, BindingValue value)
	{
		// Convert.ChangeType uses the current culture, so a numeric value such as 1.5 can become
		// "1,5"; a null from abdk arrives as a null string.
		element.Name = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetAcceptCharset(FormElement2 element)
	{
		return fazb(element.AcceptCharset);
	}

	private void SetAcceptCharset(FormElement2 element, BindingValue value)
	{
		element.AcceptCharset = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetAction(FormElement2 element)
	{
		return fazb(element.Action);
	}

	private void SetAction(FormElement2 element, BindingValue value)
	{
		element.Action = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetMethod(FormElement2 element)
	{
		return fazb(element.Method);
	}

	private void SetMethod(FormElement2 element, BindingValue value)
	{
		element.Method = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private void SubmitForm(FormElement2 element, BindingValue[] args)
	{
		// The args array is not read; the submit and reset entries call fgxc and fgxd with no
		// parameters.
		element.fgxc();
	}

	private void ResetForm(FormElement2 element, BindingValue[] args)
	{
		element.fgxd();
	}
}
