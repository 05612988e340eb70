/// <summary>
/// Splits a value into tokens and sorts them into four parallel lists, returned under four string
/// keys. Tokens of type 0 separate groups. Within a group, type-35 words go to the keyword list
/// when the TimingFunction step's table knows them and to the name list otherwise, and up to two
/// type-31 or type-32 tokens fill the first and second value lists. Each separator is copied into
/// all four lists, and missing parts are filled with CreateInitialValue, so the lists stay aligned
/// group by group. GetGroupKeys returns the same keys in the same order.
/// </summary>
internal sealed class TokenGrouper : GroupingStepBase {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ResolveName() {
        return StringTable2.GetString2(2121980537);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind GetOutputKind() {
        return ValueKind.Transition;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsMergeable() {
        return false;
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<PropertyInfo2>> GroupTokensByKind(Context context, PropertyInfo2 value) {
        System.Collections.Generic.List<PropertyInfo2> secondValues;
        int numberCount;
        System.Collections.Generic.List<PropertyInfo2> names, firstValues, keywordValues;
        int groupCount;
        short tokenType;
        bool hasName, hasKeyword, hasSpecialName;
        System.Collections.Generic.IList<PropertyInfo2> tokens;
        string text;
        // The keyword table is taken from the step registered for ValueKind.TimingFunction, and
        // the cast fails if that step is not a KeywordSource.
        LookupTable<CssValue> keywords = ((KeywordSource)(object)context.GetStep(ValueKind.TimingFunction)).GetKeywords();
        names = new System.Collections.Generic.List<PropertyInfo2>();
        firstValues = new System.Collections.Generic.List<PropertyInfo2>();
        keywordValues = new System.Collections.Generic.List<PropertyInfo2>();
        secondValues = new System.Collections.Generic.List<PropertyInfo2>();
        numberCount = 0;
        hasName = false;
        hasKeyword = false;
        hasSpecialName = false;
        // Starts at 1 because the first group has no separator before it.
        groupCount = 1;
        tokens = TokenSplitter.Split(value);
        foreach (PropertyInfo2 token in tokens) {
            // A null token ends processing early.
            if (token == null) {
                break;
            }
            tokenType = token.GetTokenType();
            switch (tokenType) {
            case 12:
            case 51:
                // Token types 12 and 51 are accepted only as the entire value, and they then fill
                // all four lists.
                if (tokens.Count != 1) {
                    throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                }
                names.Add(token);
                firstValues.Add(token);
                keywordValues.Add(token);
                secondValues.Add(token);
                break;
            case 0:
                // A separator must follow at least one value, name or keyword, so an empty group
                // throws.
                if (numberCount == 0 && !hasName && !hasKeyword) {
                    throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                }
                // Pads the value slots the closing group left empty: if no value was seen both are
                // added, and if one was seen only the second is added.
                if (numberCount == 0) {
                    firstValues.Add(CreateInitialValue());
                    secondValues.Add(CreateInitialValue());
                } else if (numberCount == 1) {
                    secondValues.Add(CreateInitialValue());
                }
                numberCount = 0;
                if (!hasName) {
                    names.Add(CreateInitialValue());
                }
                hasName = false;
                if (!hasKeyword) {
                    keywordValues.Add(CreateInitialValue());
                }
                hasKeyword = false;
                names.Add(token);
                firstValues.Add(token);
                keywordValues.Add(token);
                secondValues.Add(token);
                groupCount++;
                break;
            case 31:
            case 32:
                // The first such token fills the first value slot and the second fills the second;
                // a third in the same group throws.
                switch (numberCount) {
                case 0:
                    firstValues.Add(token);
                    break;
                case 1:
                    secondValues.Add(token);
                    break;
                default:
                    throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                }
                numberCount++;
                break;
            case 35:
                text = token.GetText().ToLowerInvariant();
                // Each group accepts at most one keyword and at most one other word. The word
                // equal to the table string may appear only once in the whole value, because
                // hasSpecialName is never reset.
                if (keywords.Find(text) != (CssValue)null) {
                    if (hasKeyword) {
                        throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                    }
                    hasKeyword = true;
                    keywordValues.Add(token);
                } else {
                    if (text == StringTable2.GetString2(2122314682)) {
                        if (hasSpecialName) {
                            throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                        }
                        hasSpecialName = true;
                    }
                    if (hasName) {
                        throw ErrorFactory.UnexpectedToken(token.GetTokenType());
                    }
                    hasName = true;
                    names.Add(token);
                }
                break;
            default:
                throw ErrorFactory.UnexpectedToken(token.GetTokenType());
            }
        }
        // The last group has no closing separator, so pad each list once here to reach one entry
        // per group plus one per separator.
        if (names.Count < 2 * groupCount - 1) {
            names.Add(CreateInitialValue());
        }
        if (firstValues.Count < 2 * groupCount - 1) {
            firstValues.Add(CreateInitialValue());
        }
        if (keywordValues.Count < 2 * groupCount - 1) {
            keywordValues.Add(CreateInitialValue());
        }
        if (secondValues.Count < 2 * groupCount - 1) {
            secondValues.Add(CreateInitialValue());
        }
        // For example, a name, a type-31 token, a separator and another name give names [name,
        // sep, name], first [value, sep, initial], and keyword and second [initial, sep, initial].
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<PropertyInfo2>>(){{ StringTable2.GetString2(2121980522), (System.Collections.Generic.IList<PropertyInfo2>)names }, { StringTable2.GetString2(2121980447), (System.Collections.Generic.IList<PropertyInfo2>)firstValues }, { StringTable2.GetString2(2121980484), (System.Collections.Generic.IList<PropertyInfo2>)keywordValues }, { StringTable2.GetString2(2121980456), (System.Collections.Generic.IList<PropertyInfo2>)secondValues }};
    }
    /// <summary>
    /// Same four keys, in the same order, as the dictionary built by GroupTokensByKind.
    /// </summary>
    public override System.Collections.Generic.List<string> GetGroupKeys() {
        return new System.Collections.Generic.List<string>(){StringTable2.GetString2(2121980522), StringTable2.GetString2(2121980447), StringTable2.GetString2(2121980484), StringTable2.GetString2(2121980456)};
    }
}
