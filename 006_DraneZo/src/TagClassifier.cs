internal sealed class TagClassifier : ArgumentListBase {
    public override string Name {
        get {
            return StringTable5.Lookup(-844736933);
        }
    }
    public override ValueKind3 TypeCode {
        get {
            return ValueKind3.Tags;
        }
    }
    public override bool IsRequired {
        get {
            return false;
        }
    }
    public override System.Collections.Generic.List<string> SupportedNames() {
        // The order here is the reverse of the keys built at the end of ClassifyTags.
        return new System.Collections.Generic.List<string>(){StringTable5.Lookup(-844703928), StringTable5.Lookup(-844704243), StringTable5.Lookup(-844704318)};
    }
    public override System.Collections.Generic.List<string> ExcludedNames {
        get {
            return new System.Collections.Generic.List<string>();
        }
    }
    /// <summary>
    /// Groups the flattened tokens into three lists. A token may land in several lists or in none,
    /// and unlisted kinds are dropped.
    /// </summary>
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>> ClassifyTags(ParseContext context, Token4 root) {
        short kind;
        System.Collections.Generic.List<Token4> firstGroup, thirdGroup, secondGroup;
        string text;
        // Keyword registries: colour keywords feed the first list, system colour keywords the
        // second and codec keywords the third.
        Registry2<CssValue> firstKeywords = ((ColorKeywordBase)context.GetProvider(ValueKind3.ColorKeywords)).GetKeywords();
        Registry2<CssValue> secondKeywords = ((ColorKeywordBase)context.GetProvider(ValueKind3.SystemColorKeywords)).GetKeywords();
        Registry2<CssValue> thirdKeywords = ((CodecBase)context.GetProvider(ValueKind3.Codecs)).GetKeywords();
        firstGroup = new System.Collections.Generic.List<Token4>();
        secondGroup = new System.Collections.Generic.List<Token4>();
        thirdGroup = new System.Collections.Generic.List<Token4>();
        foreach (Token4 token in ExpressionParser3.Flatten(root)) {
            kind = token.GetKind();
            switch (kind) {
            // Kinds 12 and 51 are accepted by all three groups.
            case 12:
            case 51:
                firstGroup.Add(token);
                secondGroup.Add(token);
                thirdGroup.Add(token);
                break;
            case 35:
                // Lowercased with the invariant culture, so the same text is looked up in every
                // registry. Each registry that knows the word adds the token to its list.
                text = token.GetText().ToLowerInvariant();
                if (firstKeywords.Find(text) != null) {
                    firstGroup.Add(token);
                }
                if (secondKeywords.Find(text) != null) {
                    secondGroup.Add(token);
                }
                if (thirdKeywords.Find(text) != null) {
                    thirdGroup.Add(token);
                }
                break;
            // Kinds 27 and 50 belong only to the first group.
            case 27:
            case 50:
                firstGroup.Add(token);
                break;
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            // Kinds 13 through 23 and kind 66 belong only to the third group.
            case 66:
                thirdGroup.Add(token);
                break;
            }
        }
        // The first group is stored under the name listed last in SupportedNames and the third
        // under the name listed first. Swapping one side alone would misroute tokens.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>>(){{ StringTable5.Lookup(-844704318), firstGroup }, { StringTable5.Lookup(-844704243), secondGroup }, { StringTable5.Lookup(-844703928), thirdGroup }};
    }
}
