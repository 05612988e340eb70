/// <summary>
/// Splits a property value into groups divided by kind-0 tokens and sorts each group's tokens into
/// four parallel lists: names, first values, keywords and second values. Separators are appended to
/// all four lists, and absent parts get missing markers, so the lists stay aligned by position.
/// Rejected input throws the exception built by PropertyHandlerBase.CreateShort.
/// </summary>
internal sealed class TokenGroupRule : DependencyResolver {
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580381221);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.TokenGroupRule;
    }
    public override bool IsInherited() {
        return false;
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value) {
        System.Collections.Generic.List<IMeasurement> secondNumbers;
        int numberCount;
        System.Collections.Generic.List<IMeasurement> names, firstNumbers, keywordTokens;
        int groupCount;
        short kind;
        bool hasName, hasKeyword, hasSpecialName;
        System.Collections.Generic.IList<IMeasurement> tokens;
        string text;
        // Keywords come from the GroupKeywordSet property's registry. An identifier found there
        // counts as the group's keyword, and any other identifier counts as its name.
        Registry2<CssValue3> keywords = ((NamedValueParser)engine.GetProperty(ValueKind2.GroupKeywordSet)).GetKeywords();
        names = new System.Collections.Generic.List<IMeasurement>();
        firstNumbers = new System.Collections.Generic.List<IMeasurement>();
        keywordTokens = new System.Collections.Generic.List<IMeasurement>();
        secondNumbers = new System.Collections.Generic.List<IMeasurement>();
        numberCount = 0;
        hasName = false;
        hasKeyword = false;
        hasSpecialName = false;
        groupCount = 1;
        tokens = TokenSplitter.Split(value);
        foreach (IMeasurement token in tokens) {
            // A null token ends the scan early, and the lists are still padded below.
            if (token == null) {
                break;
            }
            kind = token.GetInt16();
            switch (kind) {
            // Kinds 12 and 51 are accepted only as the whole value. Alone they form a single
            // group, putting one entry in every list with no padding needed.
            case 12:
            case 51:
                if (tokens.Count != 1) {
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }
                names.Add(token);
                firstNumbers.Add(token);
                keywordTokens.Add(token);
                secondNumbers.Add(token);
                break;
            case 0:
                // A separator that closes an empty group, including one at the very start, is
                // rejected.
                if (numberCount == 0 && !hasName && !hasKeyword) {
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }
                // Pads the value slots the closing group left empty: if none were seen, both slots
                // get markers, and if one was seen, only the second slot gets a marker.
                if (numberCount == 0) {
                    firstNumbers.Add(CreateMissingMarker());
                    secondNumbers.Add(CreateMissingMarker());
                } else if (numberCount == 1) {
                    secondNumbers.Add(CreateMissingMarker());
                }
                // Resets the per-group state. hasSpecialName is never reset, so the special name
                // may appear only once in the whole value.
                numberCount = 0;
                if (!hasName) {
                    names.Add(CreateMissingMarker());
                }
                hasName = false;
                if (!hasKeyword) {
                    keywordTokens.Add(CreateMissingMarker());
                }
                hasKeyword = false;
                names.Add(token);
                firstNumbers.Add(token);
                keywordTokens.Add(token);
                secondNumbers.Add(token);
                groupCount++;
                break;
            // Kinds 31 and 32 fill the group's first value slot, then its second, and a third such
            // token throws.
            case 31:
            case 32:
                switch (numberCount) {
                case 0:
                    firstNumbers.Add(token);
                    break;
                case 1:
                    secondNumbers.Add(token);
                    break;
                default:
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }
                numberCount++;
                break;
            case 35:
                // The label is lowercased so that both the keyword lookup and the special-name
                // comparison ignore case.
                text = token.GetLabel().ToLowerInvariant();
                if (keywords.Find(text) != null) {
                    if (hasKeyword) {
                        throw PropertyHandlerBase.CreateShort(token.GetInt16());
                    }
                    hasKeyword = true;
                    keywordTokens.Add(token);
                } else {
                    // This name may occur only once across all groups, and it also counts against
                    // the limit of one name per group.
                    if (text == StringDecoder2.GetString(1580699529)) {
                        if (hasSpecialName) {
                            throw PropertyHandlerBase.CreateShort(token.GetInt16());
                        }
                        hasSpecialName = true;
                    }
                    if (hasName) {
                        throw PropertyHandlerBase.CreateShort(token.GetInt16());
                    }
                    hasName = true;
                    names.Add(token);
                }
                break;
            default:
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }
        }
        // The last group has no closing separator, so pad each list once here to reach one entry
        // per group plus one per separator.
        if (names.Count < 2 * groupCount - 1) {
            names.Add(CreateMissingMarker());
        }
        if (firstNumbers.Count < 2 * groupCount - 1) {
            firstNumbers.Add(CreateMissingMarker());
        }
        if (keywordTokens.Count < 2 * groupCount - 1) {
            keywordTokens.Add(CreateMissingMarker());
        }
        if (secondNumbers.Count < 2 * groupCount - 1) {
            secondNumbers.Add(CreateMissingMarker());
        }
        // For the tokens a 1 , b where a is not a keyword, names becomes [a, sep, b] and the other
        // lists become [1, sep, M], [M, sep, M] and [M, sep, M]. M is a missing marker, so each
        // list holds 2 * 2 - 1 = 3 entries.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>(){{ StringDecoder2.GetString(1580381236), names }, { StringDecoder2.GetString(1580381187), firstNumbers }, { StringDecoder2.GetString(1580381406), keywordTokens }, { StringDecoder2.GetString(1580381306), secondNumbers }};
    }
    /// <summary>
    /// Returns the same four keys as the map built above, in the same order.
    /// </summary>
    public override System.Collections.Generic.List<string> GetDependencyKeys() {
        return new System.Collections.Generic.List<string>(){StringDecoder2.GetString(1580381236), StringDecoder2.GetString(1580381187), StringDecoder2.GetString(1580381406), StringDecoder2.GetString(1580381306)};
    }
}
