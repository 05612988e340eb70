/*
 * Defines an inherited property whose value expands into six slot categories, with Normal as its
 * initial value. BuildCategories splits the value into tokens and sorts each token into one or
 * more of six lists, using the keyword registries of six other definitions fetched from the parse
 * context. The lists are returned under the same six names, in the same order, that
 * GetCategoryNames reports, so the two must be kept in step.
 */
using System.Collections.Generic;

internal sealed class SlotClassifier : ArgumentListBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetPropertyName()
    {
        return StringTable5.Lookup(-844736884);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.SlotGroup;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return true;
    }
    
    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.Normal;
    }
    
    protected override Dictionary<string, IList<Token4>> BuildCategories(ParseContext context, Token4 value)
    {
        // Each definition is cast to ColorKeywordBase; a definition of another type makes the cast
        // throw before any token is read.
        Registry2<CssValue> firstKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot1)).GetKeywords();
        Registry2<CssValue> secondKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot2)).GetKeywords();
        Registry2<CssValue> thirdKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot3)).GetKeywords();
        Registry2<CssValue> fourthKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot4)).GetKeywords();
        Registry2<CssValue> fifthKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot5)).GetKeywords();
        Registry2<CssValue> sixthKeywords = ((ColorKeywordBase)(object)context.GetDefinition(ValueKind3.Slot6)).GetKeywords();
        List<Token4> firstList = new List<Token4>();
        List<Token4> secondList = new List<Token4>();
        List<Token4> thirdList = new List<Token4>();
        List<Token4> fourthList = new List<Token4>();
        List<Token4> fifthList = new List<Token4>();
        List<Token4> sixthList = new List<Token4>();
        Token4[] tokens = ExpressionParser3.Split(value);
        // Every token must be accepted or the whole value fails; no partial result is returned.
        foreach (Token4 token in tokens)
        {
            switch (token.GetTokenType())
            {
                case 35:
                    {
                        // Matching uses the lowercased text, but the original token is what gets
                        // stored, so its casing is kept.
                        string text = token.GetText().ToLowerInvariant();
                        // This one keyword is broadcast: a single new identifier token is built,
                        // and that same instance is added to all six lists.
                        if (text == StringTable5.Lookup(-844725559))
                        {
                            Token4 item = ExpressionParser3.CreateIdent(null, StringTable5.Lookup(-844725559));
                            firstList.Add(item);
                            secondList.Add(item);
                            thirdList.Add(item);
                            fourthList.Add(item);
                            fifthList.Add(item);
                            sixthList.Add(item);
                        }
                        else if (firstKeywords.Find(text) != null)
                        {
                            firstList.Add(token);
                        }
                        else if (secondKeywords.Find(text) != null)
                        {
                            secondList.Add(token);
                        }
                        else if (thirdKeywords.Find(text) != null)
                        {
                            thirdList.Add(token);
                        }
                        else if (fourthKeywords.Find(text) != null)
                        {
                            fourthList.Add(token);
                        }
                        else if (fifthKeywords.Find(text) != null)
                        {
                            fifthList.Add(token);
                        }
                        else if (sixthKeywords.Find(text) != null)
                        {
                            sixthList.Add(token);
                        }
                        else
                        {
                            // A type-35 token that is not the broadcast keyword and is absent from
                            // every registry rejects the value.
                            throw ErrorFactory.InvalidValue(text);
                        }
                        break;
                    }
                // Tokens of types 12 and 51 go to all six slots as the same instance. For example,
                // a value holding one third-registry keyword and one type-12 token leaves the
                // third list with both tokens and the other five with only the type-12 token.
                case 12:
                case 51:
                    firstList.Add(token);
                    secondList.Add(token);
                    thirdList.Add(token);
                    fourthList.Add(token);
                    fifthList.Add(token);
                    sixthList.Add(token);
                    break;
                // Any other token type aborts the parse.
                default:
                    throw ErrorFactory.UnexpectedToken(token.GetTokenType());
            }
        }
        return new Dictionary<string, IList<Token4>>
        {
            {
                StringTable5.Lookup(-844953829),
                firstList
            },
            {
                StringTable5.Lookup(-844953795),
                secondList
            },
            {
                StringTable5.Lookup(-844953643),
                thirdList
            },
            {
                StringTable5.Lookup(-844953609),
                fourthList
            },
            {
                StringTable5.Lookup(-844953718),
                fifthList
            },
            {
                StringTable5.Lookup(-844953681),
                sixthList
            }
        };
    }

    /// <summary>
    /// Must list the same six names, in the same order, as the dictionary built in BuildCategories.
    /// </summary>
    public override List<string> GetCategoryNames()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844953829),
            StringTable5.Lookup(-844953795),
            StringTable5.Lookup(-844953643),
            StringTable5.Lookup(-844953609),
            StringTable5.Lookup(-844953718),
            StringTable5.Lookup(-844953681)
        };
    }
}
