/// <summary>
/// Binds an AspectRatioElement by registering fourteen named numeric constants, then two read-write
/// ushort properties backed by Align and MeetOrSlice. Getters pass the field through ToValue, and
/// setters convert whatever raw value arrives to ushort before storing it.
/// </summary>
internal sealed class AspectRatioMap : BindingBase<AspectRatioElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74640017);
	}

	protected override void MapAspectRatio(BindingContext<AspectRatioElement>.PropertyBuilder builder)
	{
		// Constants 0 through 10 form one run and the last three restart at 0, so two names can
		// carry the same value and cannot be told apart by value alone.
		builder.AddConstant(StringTable.GetString(-74640248), ToConstant(0.0));
		builder.AddConstant(StringTable.GetString(-74640222), ToConstant(1.0));
		builder.AddConstant(StringTable.GetString(-74640191), ToConstant(2.0));
		builder.AddConstant(StringTable.GetString(-74640360), ToConstant(3.0));
		builder.AddConstant(StringTable.GetString(-74640333), ToConstant(4.0));
		builder.AddConstant(StringTable.GetString(-74640310), ToConstant(5.0));
		builder.AddConstant(StringTable.GetString(-74640275), ToConstant(6.0));
		builder.AddConstant(StringTable.GetString(-74639484), ToConstant(7.0));
		builder.AddConstant(StringTable.GetString(-74639393), ToConstant(8.0));
		builder.AddConstant(StringTable.GetString(-74639370), ToConstant(9.0));
		builder.AddConstant(StringTable.GetString(-74639607), ToConstant(10.0));
		builder.AddConstant(StringTable.GetString(-74639584), ToConstant(0.0));
		builder.AddConstant(StringTable.GetString(-74639550), ToConstant(1.0));
		builder.AddConstant(StringTable.GetString(-74639511), ToConstant(2.0));
		builder.AddProperty(StringTable.GetString(-74625748), ValueKind.ReadWrite, (AspectRatioElement element) => ToValue(element.Align), delegate(AspectRatioElement element, BindingValue bindingValue)
		{
			// Convert.ChangeType rounds fractional input to the nearest integer, so a raw 3.7 is
			// stored as 4. Values that round outside 0 to 65535 throw OverflowException instead of
			// wrapping.
			element.Align = (ushort)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(ushort)));
		});
		builder.AddProperty(StringTable.GetString(-74639723), ValueKind.ReadWrite, (AspectRatioElement element) => ToValue(element.MeetOrSlice), delegate(AspectRatioElement element, BindingValue bindingValue)
		{
			element.MeetOrSlice = (ushort)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(ushort)));
		});
	}
}
