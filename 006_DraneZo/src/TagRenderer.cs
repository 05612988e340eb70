/// <summary>
/// Builds markup for one WordBox into a new TextAccumulator from decoded constant fragments and
/// values read from a late-bound style object through StringOps. If the word has an Alternate, a
/// resolved and escaped prefix comes first and a closing fragment last. Three flag groups of one
/// style number add optional fragments, and so does a non-empty color option, through its display
/// name. One size value is doubled, formatted to tenths and written twice, and another member is
/// written three times. extraMarker and two boolean members add fragments. forceMarker, or a
/// special character in the text, chooses the fragment placed before the normalized, escaped word
/// text.
/// </summary>
internal sealed class TagRenderer : DynamicMemberBase {
    public TagRenderer() {
        Initialize(this);
    }
    protected static void Initialize(TagRenderer renderer) {
    }
    public static TextAccumulator BuildTag(WordBox word, object style, bool forceMarker, PagerRenderer pager, bool extraMarker) {
        TextAccumulator result = new TextAccumulator();
        string linkMarkup;
        if (word.Alternate != null) {
            linkMarkup = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416824), StringOps.ToText(pager.Resolver.Resolve(StringDecoder2.GetString(1580908770), TextSanitizer.Normalize(word.Alternate), StringDecoder2.GetString(1580466128)))), StringDecoder2.GetString(1580708027));
            result.Builder.Append(TextEscaper.DescribeValue(linkMarkup));
        }
        result.Builder.Append(StringDecoder2.GetString(1579416735));
        if (FlagChecker.IsFirstGroup((int)StringOps.GetNumber(style, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579416744));
        }
        if (FlagChecker.IsSecondGroup((int)StringOps.GetNumber(style, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579416767));
        }
        string colorMarkup;
        if (!((ColorMatchOption)StringOps.GetMember(style, StringDecoder2.GetString(1580696711), 1247572323, true)).IsEmpty()) {
            colorMarkup = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385648), ((ColorMatchOption)StringOps.GetMember(style, StringDecoder2.GetString(1580696711), 1247572323, true)).GetDisplayName()), StringDecoder2.GetString(1579440918));
            result.Builder.Append(TextEscaper.DescribeValue(colorMarkup));
        }
        if (FlagChecker.IsThirdGroup((int)StringOps.GetNumber(style, StringDecoder2.GetString(1580698838), 69051697, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579385644));
        }
        result.Builder.Append(StringDecoder2.GetString(1579385817));
        string firstSize = PixelMath.FormatRoundedTenths((double)StringOps.GetNumber(style, StringDecoder2.GetString(1580717151), 1280549057, true) * 2d);
        result.Builder.Append(TextEscaper.DescribeValue(firstSize));
        result.Builder.Append(StringDecoder2.GetString(1579440918));
        result.Builder.Append(StringDecoder2.GetString(1579385828));
        string secondSize = PixelMath.FormatRoundedTenths((double)StringOps.GetNumber(style, StringDecoder2.GetString(1580717151), 1280549057, true) * 2d);
        result.Builder.Append(TextEscaper.DescribeValue(secondSize));
        result.Builder.Append(StringDecoder2.GetString(1579440918));
        result.Builder.Append(StringDecoder2.GetString(1579385004));
        result.Builder.Append(TextEscaper.DescribeValue(StringOps.ToText(StringOps.GetMember(style, StringDecoder2.GetString(1580593294), 1266519994, true))));
        result.Builder.Append(StringDecoder2.GetString(1579385014));
        result.Builder.Append(TextEscaper.DescribeValue(StringOps.ToText(StringOps.GetMember(style, StringDecoder2.GetString(1580593294), 1266519994, true))));
        result.Builder.Append(StringDecoder2.GetString(1579385664));
        result.Builder.Append(TextEscaper.DescribeValue(StringOps.ToText(StringOps.GetMember(style, StringDecoder2.GetString(1580593294), 1266519994, true))));
        result.Builder.Append(StringDecoder2.GetString(1579440918));
        if (extraMarker) {
            result.Builder.Append(StringDecoder2.GetString(1579416754));
        }
        if (StringOps.IsTrue(StringOps.GetMember(style, StringDecoder2.GetString(1579444147), 706732572, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579417411));
        } else if (StringOps.IsTrue(StringOps.GetMember(style, StringDecoder2.GetString(1579443807), 741163617, true))) {
            result.Builder.Append(StringDecoder2.GetString(1579417466));
        }
        result.Builder.Append(StringDecoder2.GetString(1579388252));
        if (forceMarker || TextUtilities.ContainsSpecialChar(word.GetText())) {
            result.Builder.Append(StringDecoder2.GetString(1579417363));
            if (forceMarker) {
                result.Builder.Append(StringDecoder2.GetString(1580694430));
            }
        } else {
            result.Builder.Append(StringDecoder2.GetString(1579417394));
        }
        string text = TextSanitizer.Normalize(word.GetText());
        result.Builder.Append(TextEscaper.DescribeValue(text));
        result.Builder.Append(StringDecoder2.GetString(1579417542));
        if (word.Alternate != null) {
            result.Builder.Append(StringDecoder2.GetString(1579417555));
        }
        return result;
    }
}
