/// <summary>
/// Builds one text fragment for a SegmentNode from fixed looked-up strings and values read from a
/// style object. It appends an optional tag prefix, flags from a numeric style member, a paint
/// value unless its color is transparent, a doubled size used twice, a member repeated three times,
/// visibility and choice flags, and finally the cleaned node text. Dynamic parts go through
/// ObjectFormatter.Encode; the fixed strings are appended as they are. Each call returns a new
/// TextBuilderWrapper.
/// </summary>
internal sealed class TagWriter2 : MemberAccessor
{
	public TagWriter2()
	{
		Initialize(this);
	}
	protected static void Initialize(TagWriter2 a)
	{
	}
	public static TextBuilderWrapper BuildTag(SegmentNode node, object style, bool isParentTextElementOrTextArea, MarkupRenderer context, bool visible)
	{
		TextBuilderWrapper result = new TextBuilderWrapper();
		// A non-null tag adds a prefix built from the cleaned tag through the context's numbering
		// formatter; the same condition adds a closing fragment at the end.
		if (node.Tag != null)
		{
			string tagText = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843961532), ValueConverter2.ToText(context.numbering.Format(StringTable5.Lookup(-844416687), StringChecker.Clean(node.Tag), StringTable5.Lookup(-845000328)))), StringTable5.Lookup(-844754352));
			result.Builder.Append(ObjectFormatter.Encode(tagText));
		}
		result.Builder.Append(StringTable5.Lookup(-843961497));
		// The same numeric member is read anew for each of the three flag tests, which decide
		// independently and can all append.
		if (FlagTests.IsBold((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true)))
		{
			result.Builder.Append(StringTable5.Lookup(-843961484));
		}
		if (FlagTests.IsItalic((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true)))
		{
			result.Builder.Append(StringTable5.Lookup(-843961593));
		}
		// The color member is fetched twice, once for the transparency test and once for its
		// converted text.
		if (!((ColorSpec)ValueConverter2.GetMember(style, StringTable5.Lookup(-844749415), 1247572323, true)).CheckTransparent())
		{
			string paint = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843710580), ((ColorSpec)ValueConverter2.GetMember(style, StringTable5.Lookup(-844749415), 1247572323, true)).GetConvertedText()), StringTable5.Lookup(-843720722));
			result.Builder.Append(ObjectFormatter.Encode(paint));
		}
		if (FlagTests.IsUnderline((int)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844747323), 69051697, true)))
		{
			result.Builder.Append(StringTable5.Lookup(-843710488));
		}
		result.Builder.Append(StringTable5.Lookup(-843710555));
		// Width and height both come from one numeric member doubled, so a value of 12 gives 24
		// before FormatOneDecimal in both places.
		string widthStr = DoubleComparer.FormatOneDecimal((double)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844729154), 1280549057, true) * 2.0);
		result.Builder.Append(ObjectFormatter.Encode(widthStr));
		result.Builder.Append(StringTable5.Lookup(-843720722));
		result.Builder.Append(StringTable5.Lookup(-843710544));
		string heightStr = DoubleComparer.FormatOneDecimal((double)ValueConverter2.GetNumber(style, StringTable5.Lookup(-844729154), 1280549057, true) * 2.0);
		result.Builder.Append(ObjectFormatter.Encode(heightStr));
		result.Builder.Append(StringTable5.Lookup(-843720722));
		result.Builder.Append(StringTable5.Lookup(-843710616));
		// The same member is encoded three times, each followed by a different fixed string.
		result.Builder.Append(ObjectFormatter.Encode(ValueConverter2.ToText(ValueConverter2.GetMember(style, StringTable5.Lookup(-844868247), 1266519994, true))));
		result.Builder.Append(StringTable5.Lookup(-843710706));
		result.Builder.Append(ObjectFormatter.Encode(ValueConverter2.ToText(ValueConverter2.GetMember(style, StringTable5.Lookup(-844868247), 1266519994, true))));
		result.Builder.Append(StringTable5.Lookup(-843710692));
		result.Builder.Append(ObjectFormatter.Encode(ValueConverter2.ToText(ValueConverter2.GetMember(style, StringTable5.Lookup(-844868247), 1266519994, true))));
		result.Builder.Append(StringTable5.Lookup(-843720722));
		if (visible)
		{
			result.Builder.Append(StringTable5.Lookup(-843961590));
		}
		// The second boolean member is consulted only when the first is false, so at most one of
		// the two fragments appears.
		if (ValueConverter2.ToBoolean(ValueConverter2.GetMember(style, StringTable5.Lookup(-843736053), 706732572, true)))
		{
			result.Builder.Append(StringTable5.Lookup(-843961573));
		}
		else
		{
			if (ValueConverter2.ToBoolean(ValueConverter2.GetMember(style, StringTable5.Lookup(-843736025), 741163617, true)))
			{
				result.Builder.Append(StringTable5.Lookup(-843961406));
			}
		}
		result.Builder.Append(StringTable5.Lookup(-843712232));
		// The parent flag or a marker character in the text selects this branch; only the parent
		// flag adds the extra fragment inside it.
		if (isParentTextElementOrTextArea || TextScriptClassifier.HasMarkerChar(node.GetText()))
		{
			result.Builder.Append(StringTable5.Lookup(-843961365));
			if (isParentTextElementOrTextArea)
			{
				result.Builder.Append(StringTable5.Lookup(-844702103));
			}
		}
		else
		{
			result.Builder.Append(StringTable5.Lookup(-843961462));
		}
		// The node text is cleaned and encoded, and it is the last dynamic value in the fragment.
		string id = StringChecker.Clean(node.GetText());
		result.Builder.Append(ObjectFormatter.Encode(id));
		result.Builder.Append(StringTable5.Lookup(-843961442));
		if (node.Tag != null)
		{
			result.Builder.Append(StringTable5.Lookup(-843961429));
		}
		return result;
	}
}
