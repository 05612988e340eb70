/// <summary>
/// Exposes an AnimatedValue to the binding layer as two properties: a read-write one backed by
/// BaseVal and a read-only one backed by AnimVal. Each getter returns null for a missing node and
/// otherwise wraps the node in this map's scope, and the setter casts the incoming object to
/// LengthValue.
/// </summary>
internal sealed class AnimatedLengthMap : BindingBase<AnimatedValue>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74615654);
	}

	protected override void MapAttributes(BindingContext<AnimatedValue>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74616306), ValueKind.ReadWrite, (AnimatedValue value) => {
			DomNode2 baseValue = value.BaseVal;
			if (baseValue == null)
			{
				return null;
			}

			return ValueConverter.Wrap(baseValue, this.GetScope()).ToBindingValue();
		}, delegate(AnimatedValue value, BindingValue bindingValue)
		{
			value.BaseVal = (LengthValue)bindingValue.GetObject();
		});
		builder.AddProperty(StringTable.GetString(-74616264), ValueKind.ReadOnly, (AnimatedValue value) => {
			DomNode2 anim = value.AnimVal;
			if (anim == null)
			{
				return null;
			}

			return ValueConverter.Wrap(anim, this.GetScope()).ToBindingValue();
		}, null);
	}
}
