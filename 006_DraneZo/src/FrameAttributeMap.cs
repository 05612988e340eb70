/// <summary>
/// Maps ten read-write FrameElement string properties, from Align to Width, to attribute names from
/// the string table. It uses the same namespace entry and the same Align name entry as
/// AlignAttributeMap. MapProperties pairs each name with a getter that passes the property to fazb
/// and a setter that converts the incoming value back to a string.
/// </summary>
internal sealed class FrameAttributeMap : BindingBase<FrameElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74627245);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void MapProperties(BindingContext<FrameElement>.PropertyBuilder builder)
	{
		// Each fazh call links one name to its accessor pair, so adding a property needs a new
		// call here plus its getter and setter.
		builder.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, GetAlign, SetAlign);
		builder.fazh(StringTable.xmn(-74628050), ValueKind.ReadWrite, GetFrameBorder, SetFrameBorder);
		builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadWrite, GetHeight, SetHeight);
		builder.fazh(StringTable.xmn(-74628004), ValueKind.ReadWrite, GetLongDesc, SetLongDesc);
		builder.fazh(StringTable.xmn(-74628017), ValueKind.ReadWrite, GetMarginHeight, SetMarginHeight);
		builder.fazh(StringTable.xmn(-74627982), ValueKind.ReadWrite, GetMarginWidth, SetMarginWidth);
		builder.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, GetName, SetName);
		builder.fazh(StringTable.xmn(-74627181), ValueKind.ReadWrite, GetScrolling, SetScrolling);
		builder.fazh(StringTable.xmn(-74895094), ValueKind.ReadWrite, GetSrc, SetSrc);
		builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, GetWidth, SetWidth);
	}

	/// <summary>
	/// Getters pass the property's string, null included, straight to fazb.
	/// </summary>
	private BindingValue GetAlign(FrameElement element)
	{
		return fazb(element.Align);
	}

	private void SetAlign(FrameElement element, BindingValue value)
	{
		// Convert.ChangeType uses the current culture, so a double 1.5 becomes "1,5" where the
		// comma is the decimal separator. Null gives null, and a value that is neither a string
		// nor IConvertible throws InvalidCastException.
		element.Align = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetFrameBorder(FrameElement element)
	{
		return fazb(element.FrameBorder);
	}

	private void SetFrameBorder(FrameElement element, BindingValue value)
	{
		element.FrameBorder = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetHeight(FrameElement element)
	{
		return fazb(element.Height);
	}

	private void SetHeight(FrameElement element, BindingValue value)
	{
		// Height, like Width and the margins, is kept as a string, so an integer 100 becomes "100"
		// with no unit added.
		element.Height = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetLongDesc(FrameElement element)
	{
		return fazb(element.LongDesc);
	}

	private void SetLongDesc(FrameElement element, BindingValue value)
	{
		element.LongDesc = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetMarginHeight(FrameElement element)
	{
		return fazb(element.MarginHeight);
	}

	private void SetMarginHeight(FrameElement element, BindingValue value)
	{
		element.MarginHeight = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetMarginWidth(FrameElement element)
	{
		return fazb(element.MarginWidth);
	}

	private void SetMarginWidth(FrameElement element, BindingValue value)
	{
		element.MarginWidth = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetName(FrameElement element)
	{
		return fazb(element.Name);
	}

	private void SetName(FrameElement element, BindingValue value)
	{
		element.Name = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetScrolling(FrameElement element)
	{
		return fazb(element.Scrolling);
	}

	private void SetScrolling(FrameElement element, BindingValue value)
	{
		// Nothing limits Scrolling to particular words; any convertible value is stored in its
		// string form.
		element.Scrolling = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetSrc(FrameElement element)
	{
		return fazb(element.Src);
	}

	private void SetSrc(FrameElement element, BindingValue value)
	{
		element.Src = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetWidth(FrameElement element)
	{
		return fazb(element.Width);
	}

	private void SetWidth(FrameElement element, BindingValue value)
	{
		// Width follows the same conversion rules as SetAlign.
		element.Width = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}
}
