/// <summary>
/// Describes a non-functional value type built on ColorValueBase. ParseValue branches on the token
/// type: type 66 goes straight to CssValue2.dhno. Types 13 and 14 (tokenType - 13 gives case 0 or
/// 1) go to the base parser, after which a negative percentage or length throws fapf. Any other
/// type throws fapd with that type.
/// </summary>
internal sealed class NumericValueDescriptor : ColorValueBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string TypeName()
	{
		return StringTable5.Lookup(-844953979);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 ValueKind()
	{
		return (ValueKind3)111;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsFunctional()
	{
		return false;
	}

	public override CssValue GetInitialValue()
	{
		return Registry6.Defaults.emxn;
	}

	public override CssValue ParseValue(Token4 token, ParseContext context)
	{
		short tokenType = token.__n8122039cc8f56f8135d1af73();
		if (tokenType != 66)
		{
			switch (tokenType - 13)
			{
			case 0:
			case 1:
			{
				CssValue value = base.ParseValue(token, context);
				ComputedValue computed = value as ComputedValue;
				if (computed != null)
				{
					if (computed is PercentageValue2 || computed is LengthValue3)
					{
						if (computed.__n46fe45048aebd2d79526922d(computed.PrimitiveType) < 0f)
						{
							throw ParseErrors.fapf(computed.CSSText);
						}
					}
				}
				return value;
			}
			}
			throw ParseErrors.fapd(token.__n8122039cc8f56f8135d1af73());
		}
		return CssValue2.dhno(token);
	}
}
