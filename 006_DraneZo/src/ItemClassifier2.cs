/// <summary>
/// Splits one property value into tokens and shares them among three dependent properties. Each
/// token is routed by its kind into one or more of three lists, which are returned keyed by the
/// three decoded names that GetDependencyKeys reports. The keyword registries used for that routing
/// come from three other properties of the engine. The property is not inherited.
/// </summary>
internal sealed class ItemClassifier2 : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.DecodeString(1580674504);
    }

    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)213;
    }

    public override bool IsInherited()
    {
        return false;
    }

    /// <summary>
    /// Same three keys as the map built below, listed in the opposite order.
    /// </summary>
    public override System.Collections.Generic.List<string> GetDependencyKeys()
    {
        return new System.Collections.Generic.List<string>
        {
            StringDecoder2.DecodeString(1580377528),
            StringDecoder2.DecodeString(1580377516),
            StringDecoder2.DecodeString(1580377472)
        };
    }

    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        System.Collections.Generic.List<IMeasurement> primaryValues;
        System.Collections.Generic.List<IMeasurement> tertiaryValues;
        // Each cast must match the actual type of the engine's property, or it throws before any
        // token is read.
        Registry2<CssValue3> primaryKeywords = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)214)).GetKeywordRegistry();
        Registry2<CssValue3> secondaryKeywords = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)216)).GetKeywordRegistry();
        Registry2<CssValue3> tertiaryKeywords = ((ResolverBase4)(object)engine.GetProperty((ValueKind2)217)).GetKeywordRegistry();
        primaryValues = new System.Collections.Generic.List<IMeasurement>();
        System.Collections.Generic.List<IMeasurement> secondaryValues = new System.Collections.Generic.List<IMeasurement>();
        tertiaryValues = new System.Collections.Generic.List<IMeasurement>();
        // Tokens of kinds not listed in the switch are dropped from all three lists.
        foreach (IMeasurement token in TokenSplitter.Split(value))
        {
            switch (token.GetInt16())
            {
                // These two kinds go to every dependent property.
                case 12:
                case 51:
                    primaryValues.Add(token);
                    secondaryValues.Add(token);
                    tertiaryValues.Add(token);
                    break;
                case 35:
                {
                    // Keywords are lowercased before lookup. One keyword can land in several
                    // lists, and it lands in the first list twice if it both equals the decoded
                    // string below and is found in that list's registry.
                    string keyword = token.GetLabel().ToLowerInvariant();
                    if (StringDecoder2.DecodeString(1580456671) == keyword)
                    {
                        primaryValues.Add(token);
                    }
                    if (primaryKeywords.Find(keyword) != null)
                    {
                        primaryValues.Add(token);
                    }
                    if (secondaryKeywords.Find(keyword) != null)
                    {
                        secondaryValues.Add(token);
                    }
                    if (tertiaryKeywords.Find(keyword) != null)
                    {
                        tertiaryValues.Add(token);
                    }
                    break;
                }
                // Kind 27 feeds only the first list, while kinds 13 to 23 and 66 feed only the
                // third.
                case 27:
                    primaryValues.Add(token);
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
                case 66:
                    tertiaryValues.Add(token);
                    break;
            }
        }
        // Every key is present even when its list is empty, so callers get three entries for any
        // input, including a value with no tokens.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>
        {
            {
                StringDecoder2.DecodeString(1580377472),
                primaryValues
            },
            {
                StringDecoder2.DecodeString(1580377516),
                secondaryValues
            },
            {
                StringDecoder2.DecodeString(1580377528),
                tertiaryValues
            }
        };
    }
}
