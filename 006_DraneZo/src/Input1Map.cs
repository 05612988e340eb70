/// <summary>
/// Binds InputElement with one read-only property and no setter. Its getter returns null when In1
/// is null and otherwise wraps that node in this map's scope.
/// </summary>
internal sealed class Input1Map : BindingBase<InputElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74620655);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AnimatedName()
	{
		return StringTable.GetString(-74615675);
	}

	protected override void MapInput1(BindingContext<InputElement>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74618040), ValueKind.ReadOnly, delegate(InputElement element)
		{
			DomNode2 input = element.In1;
			if (input == null)
			{
				return null;
			}

			return ValueConverter.Wrap(input, this.GetScope()).ToBindingValue();
		}, null);
	}
}
