/*
 * Holds a read-only list of CSS values, each mapped through CssValue2.fnif on construction, and
 * can turn it into text or resolve it. CSSText writes the first value and then each later value
 * after one of two separators, chosen by IsSignedTerm. It wraps the whole list in opening and
 * closing strings unless omitBrackets is set. Child lists are flagged as nested first, so their
 * opening string differs. Resolve resolves every value and, when all the results are lengths,
 * merges them into one sum per primitive type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class CssValueList3 : OperatorHolderBase
{
	private ReadOnlyItems values;

	internal bool omitBrackets;

	protected bool isNested;

	public override ReadOnlyItems Values => values;

	public override string CSSText
	{
		get
		{
			using StringWriter stringWriter = new StringWriter();
			StyleSerializer serializer = new StyleSerializer();
			// An empty list yields an empty string with no brackets.
			if (Values.Count != 0)
			{
				if (!omitBrackets)
				{
					stringWriter.Write(isNested ? StringDecoder2.GetString(1580704169) : StringDecoder2.GetString(1580384007));
				}
				if (Values.Count > 0)
				{
					(Values[0] as CssValueList3)?.isNested = true;
					serializer.WriteDeclaration((CssValue3)Values[0], stringWriter);
					for (int i = 1; i < Values.Count; i++)
					{
						CssValue2 value = Values[i];
						if (value is CssValueList3 nestedList)
						{
							nestedList.isNested = true;
						}
						if (IsSignedTerm(value))
						{
							stringWriter.Write(StringDecoder2.GetString(1580706615));
							serializer.WriteDeclaration((CssValue3)value, stringWriter);
						}
						else
						{
							stringWriter.Write(StringDecoder2.GetString(1580486293));
							serializer.WriteDeclaration((CssValue3)value, stringWriter);
						}
					}
					if (!omitBrackets)
					{
						stringWriter.Write(StringDecoder2.GetString(1580704161));
					}
				}
			}
			return stringWriter.GetStringBuilder().ToString();
		}
	}

	public CssValueList3(params CssValue2[] items)
		: base((CssRuleKind)0)
	{
		CssValue2[] array = Enumerable.ToArray(Enumerable.Select(items, (Func<CssValue2, CssValue2>)CssValue2.fnif));
		values = new ReadOnlyItems(array);
	}

	public override CssValue2 Resolve(EvaluationContext context, EvaluationOptions options)
	{
		List<CssValue2> resolved = new List<CssValue2>();
		foreach (CssValue2 value in Values)
		{
			resolved.Add(value.Resolve(context, options));
		}
		// Reading the first resolved item's text throws when the list is empty, because
		// resolved[0] is out of range.
		_ = resolved[0].CSSText;
		if (Enumerable.All(resolved, (CssValue2 item) => item is LengthValue3))
		{
			List<CssValue2> combined = new List<CssValue2>();
			// Lengths of the same primitive type are summed through ComputeFontSize. For example,
			// two lengths of one type that give 10 and 5 become a single LengthValue3 of 15 with
			// that type key.
			foreach (IGrouping<ushort, LengthValue3> group in Enumerable.ToList(Enumerable.GroupBy(Enumerable.Cast<LengthValue3>(resolved), (LengthValue3 length) => length.GetPrimitiveType())))
			{
				List<LengthValue3> lengths = Enumerable.ToList(group);
				float sum = (Enumerable.Any(lengths) ? lengths[0].ComputeFontSize() : 0f);
				for (int i = 1; i < Enumerable.Count(lengths); i++)
				{
					sum += lengths[i].ComputeFontSize();
				}
				combined.Add(new LengthValue3(sum, group.Key));
			}
			// When only one group results, it is returned as a plain length rather than as a
			// one-item list.
			if (combined.Count == 1 && combined[0] is LengthValue3)
			{
				return combined[0];
			}
			return new CssValueList3(combined.ToArray());
		}
		return new CssValueList3(resolved.ToArray());
	}

	private bool IsSignedTerm(CssValue2 value)
	{
		// A wrapper value always counts as signed. A length counts as signed only when
		// GetFloatValue(1) is negative.
		if (!(value is CssValueWrapper2))
		{
			if (value is LengthValue3 length && length.GetFloatValue(1) < 0f)
			{
				return true;
			}
			return false;
		}
		return true;
	}
}
