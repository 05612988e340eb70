/// <summary>
/// Binds ImageAsset to scripts as twelve read-write properties. Each pairs a getter that wraps the
/// current value with ToScriptValue and a setter that converts the raw script value with
/// Convert.ChangeType. Seven properties are strings, Height and Width are floats, Hspace and Vspace
/// are ints, and IsMap is a bool, so how a bad write fails depends on the target type. The Label
/// entry is the same one the compact-list and style-link adapters return, and the first property
/// name is shared with the attribute adapter.
/// </summary>
internal sealed class ImageElementAdapter : ElementBinding<ImageAsset>
{
	public ImageElementAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880881612);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-880878109);
	}

	/// <summary>
	/// Every entry registers both a getter and a setter. Removing a setter would require changing
	/// MemberKind to ReadOnly to match.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<ImageAsset>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881142247), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetName), new System.Action<ImageAsset, ScriptValue2>(SetName));
		builder.AddProperty(StringTable.Get(-880877989), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetAlign), new System.Action<ImageAsset, ScriptValue2>(SetAlign));
		builder.AddProperty(StringTable.Get(-881120540), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetAlt), new System.Action<ImageAsset, ScriptValue2>(SetAlt));
		builder.AddProperty(StringTable.Get(-881096357), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetBorder), new System.Action<ImageAsset, ScriptValue2>(SetBorder));
		builder.AddProperty(StringTable.Get(-881163022), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetHeight), new System.Action<ImageAsset, ScriptValue2>(SetHeight));
		builder.AddProperty(StringTable.Get(-880878030), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetHspace), new System.Action<ImageAsset, ScriptValue2>(SetHspace));
		builder.AddProperty(StringTable.Get(-880881635), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetIsMap), new System.Action<ImageAsset, ScriptValue2>(SetIsMap));
		builder.AddProperty(StringTable.Get(-880879829), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetLongDesc), new System.Action<ImageAsset, ScriptValue2>(SetLongDesc));
		builder.AddProperty(StringTable.Get(-881155013), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetSrc), new System.Action<ImageAsset, ScriptValue2>(SetSrc));
		// UseMap's getter is an inline lambda rather than a named method. It behaves like the
		// other string getters, and SetUseMap below is its setter.
		builder.AddProperty(StringTable.Get(-880881431), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>((ImageAsset image) => ToScriptValue(image.UseMap)), new System.Action<ImageAsset, ScriptValue2>(SetUseMap));
		builder.AddProperty(StringTable.Get(-880878052), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetVspace), new System.Action<ImageAsset, ScriptValue2>(SetVspace));
		builder.AddProperty(StringTable.Get(-881162750), MemberKind.ReadWrite, new System.Func<ImageAsset, ScriptValue2>(GetWidth), new System.Action<ImageAsset, ScriptValue2>(SetWidth));
	}

	private ScriptValue2 GetName(ImageAsset image)
	{
		return ToScriptValue(image.Name);
	}

	/// <summary>
	/// The string setters share one rule. A null raw value stores null, and numbers or booleans are
	/// stored as their text form. A raw value that is not IConvertible throws InvalidCastException.
	/// </summary>
	private void SetName(ImageAsset image, ScriptValue2 value)
	{
		image.Name = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetAlign(ImageAsset image)
	{
		return ToScriptValue(image.Align);
	}

	private void SetAlign(ImageAsset image, ScriptValue2 value)
	{
		image.Align = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetAlt(ImageAsset image)
	{
		return ToScriptValue(image.Alt);
	}

	private void SetAlt(ImageAsset image, ScriptValue2 value)
	{
		image.Alt = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetBorder(ImageAsset image)
	{
		return ToScriptValue(image.Border);
	}

	private void SetBorder(ImageAsset image, ScriptValue2 value)
	{
		image.Border = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	/// <summary>
	/// Numeric and boolean getters box the value to object before wrapping it.
	/// </summary>
	private ScriptValue2 GetHeight(ImageAsset image)
	{
		return ToScriptValue((object)image.Height);
	}

	/// <summary>
	/// A string raw value is parsed with the current culture, so "12.5" yields 12.5 where the
	/// decimal separator is a period. A null raw value throws InvalidCastException because float is
	/// a value type.
	/// </summary>
	private void SetHeight(ImageAsset image, ScriptValue2 value)
	{
		image.Height = (float)System.Convert.ChangeType(value.GetRawValue(), typeof(float));
	}

	private ScriptValue2 GetHspace(ImageAsset image)
	{
		return ToScriptValue((object)image.Hspace);
	}

	/// <summary>
	/// Converting to int rounds a fractional number to the nearest integer, with halves going to
	/// the even neighbour: 2.5 gives 2 and 3.5 gives 4. Values outside the int range throw
	/// OverflowException.
	/// </summary>
	private void SetHspace(ImageAsset image, ScriptValue2 value)
	{
		image.Hspace = (int)System.Convert.ChangeType(value.GetRawValue(), typeof(int));
	}

	private ScriptValue2 GetIsMap(ImageAsset image)
	{
		return ToScriptValue((object)image.IsMap);
	}

	/// <summary>
	/// "true" and "False" parse, and any nonzero number becomes true. The string "1" throws
	/// FormatException, and null throws InvalidCastException.
	/// </summary>
	private void SetIsMap(ImageAsset image, ScriptValue2 value)
	{
		image.IsMap = (bool)System.Convert.ChangeType(value.GetRawValue(), typeof(bool));
	}

	private ScriptValue2 GetLongDesc(ImageAsset image)
	{
		return ToScriptValue(image.LongDesc);
	}

	private void SetLongDesc(ImageAsset image, ScriptValue2 value)
	{
		image.LongDesc = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetSrc(ImageAsset image)
	{
		return ToScriptValue(image.Src);
	}

	private void SetSrc(ImageAsset image, ScriptValue2 value)
	{
		image.Src = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	/// <summary>
	/// Same string conversion as SetName, writing to UseMap.
	/// </summary>
	private void SetUseMap(ImageAsset image, ScriptValue2 value)
	{
		image.UseMap = (string)System.Convert.ChangeType(value.GetRawValue(), typeof(string));
	}

	private ScriptValue2 GetVspace(ImageAsset image)
	{
		return ToScriptValue((object)image.Vspace);
	}

	/// <summary>
	/// Same int rounding as SetHspace.
	/// </summary>
	private void SetVspace(ImageAsset image, ScriptValue2 value)
	{
		image.Vspace = (int)System.Convert.ChangeType(value.GetRawValue(), typeof(int));
	}

	private ScriptValue2 GetWidth(ImageAsset image)
	{
		return ToScriptValue((object)image.Width);
	}

	/// <summary>
	/// Width follows the same float conversion as SetHeight.
	/// </summary>
	private void SetWidth(ImageAsset image, ScriptValue2 value)
	{
		image.Width = (float)System.Convert.ChangeType(value.GetRawValue(), typeof(float));
	}
}
