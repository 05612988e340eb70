/*
 * Checks a parsed shorthand's items after the base parser has run. Text literals are parsed into
 * values in place, and the items are scanned from last to first. A PR_FLOAT item may not share the
 * list with an item from any of the four paired groups, and any other property id raises an
 * EvaluationException that names the value.
 */
using System.Collections.Generic;

internal sealed class FoPropertyValidator : CommandBase2.ParserBase
{
	public override IBlendResult ValidateProperties(IBlendResult value, ChainedScope scope, ElementBase4 element)
	{
		CommandBase2 result = (CommandBase2)base.ValidateProperties(value, scope, element);
		List<IBlendResult> items = result.GetItems();
		bool exclusiveSeen = false;
		bool firstGroupSeen = false;
		bool secondGroupSeen = false;
		bool thirdGroupSeen = false;
		bool fourthGroupSeen = false;
		// Starts at -1, which no case matches, so a null item scanned first throws; a later null
		// item reuses the previous item's id.
		int propertyId = -1;
		int index = items.Count;
		while ((index = index - 1) >= 0)
		{
			IBlendResult item = items[index];
			if (item is TextLiteral)
			{
				item = ParseValue(item.GetText());
				items[index] = item;
			}
			if (item != null)
			{
				propertyId = item.GetPropertyId();
			}
			switch ((PropertyId)propertyId)
			{
			case PropertyId.PR_FLOAT:
				// For [PR_FLOAT, PR_FONT_SIZE] the reverse scan sets the second group first, so
				// PR_FLOAT throws here; the opposite order is caught by EnsureNotExclusive
				// instead.
				if (firstGroupSeen | secondGroupSeen | thirdGroupSeen | fourthGroupSeen)
				{
					throw new EvaluationException(StringTable5.Lookup(-843830074));
				}
				exclusiveSeen = true;
				break;
			case PropertyId.PR_ENDS_ROW:
			case PropertyId.PR_MASTER_NAME:
				EnsureNotExclusive(exclusiveSeen);
				firstGroupSeen = true;
				break;
			case PropertyId.PR_END_INDENT:
			case PropertyId.PR_FONT_SIZE:
				EnsureNotExclusive(exclusiveSeen);
				secondGroupSeen = true;
				break;
			case PropertyId.FO_TABLE_FOOTER:
			case PropertyId.PR_EMPTY_CELLS:
				EnsureNotExclusive(exclusiveSeen);
				thirdGroupSeen = true;
				break;
			case PropertyId.FO_FLOW_ASSIGNMENT:
			case PropertyId.PR_DIRECTION:
				EnsureNotExclusive(exclusiveSeen);
				fourthGroupSeen = true;
				break;
			default:
				throw new EvaluationException(StringTable5.Lookup(-843830115) + value);
			}
		}
		return result;
	}

	private static void EnsureNotExclusive(bool exclusiveSeen)
	{
		if (exclusiveSeen)
		{
			throw new EvaluationException(StringTable5.Lookup(-843830046));
		}
	}
}
