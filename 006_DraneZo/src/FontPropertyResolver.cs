	/// <summary>
	/// Picks one component out of a compound font value by mapping the requested property id to a
	/// fixed slot in its list: size, family, line height, style, variant, weight.
	/// </summary>
	internal sealed class FontPropertyResolver : StyleResolverBase
	{
		public override IBlendResult GetFontPropertyValue(int propertyId, IBlendResult property, FactoryBase2 factory, ChainedScope scope)
		{
			int num = -1;
			switch ((PropertyId)propertyId)
			{
			case PropertyId.PR_FONT_SIZE:
				num = 0;
				break;
			case PropertyId.PR_FONT_FAMILY:
				num = 1;
				break;
			case PropertyId.PR_LINE_HEIGHT:
				num = 2;
				break;
			case PropertyId.PR_FONT_STYLE:
				num = 3;
				break;
			case PropertyId.PR_FONT_VARIANT:
				num = 4;
				break;
			case PropertyId.PR_FONT_WEIGHT:
				num = 5;
				break;
			case PropertyId.PR_FONT_SELECTION_STRATEGY:
			case PropertyId.PR_FONT_SIZE_ADJUST:
			case PropertyId.PR_FONT_STRETCH:
				// These three properties have no slot in the list, so they yield null.
				return null;
			}
			IBlendResult result = property.GetList()[num];
			return result;
		}
	}
