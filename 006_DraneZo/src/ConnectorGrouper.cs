/// <summary>
/// Resolves one measurement into a map from two dependency keys to lists of measurements. A
/// measurement without a Floor is assigned whole, and its type chooses the key. Any other
/// measurement is split into parts, and each part is sorted by type into a tagged list or a plain
/// list. Keyword parts of type 35 must name an entry in the registry-item registry or the keyword
/// registry taken from the engine, and any part of an unlisted type throws. Each list may hold at
/// most one part, so a measurement carries at most one tagged part and one plain part.
/// </summary>
internal sealed class ConnectorGrouper : DependencyResolver {
    
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377041);
    }
    
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ConnectorGroup;
    }
    
    public override bool IsMultiValue()
    {
        return false;
    }
    
    public override System.Collections.Generic.List<string> GetDependencyKeys()
    {
        // The first key here receives the plain parts and the second receives the tagged part.
        return new System.Collections.Generic.List<string>() {StringDecoder2.GetString(1580718429), StringDecoder2.GetString(1580719152)};
    }
    
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement measurement)
    {
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> result = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>();
        // There is no splitting in this branch. Type 12 or 51 fills both keys, 13 fills only the
        // second key, and any other type fills only the first key. A key that is not filled is
        // absent from the map.
        if (measurement.Floor() == null) {
            if (measurement.GetInt16() == 12 || measurement.GetInt16() == 51) {
                result.Add(StringDecoder2.GetString(1580719152), new System.Collections.Generic.List<IMeasurement>() {measurement});
                result.Add(StringDecoder2.GetString(1580718429), new System.Collections.Generic.List<IMeasurement>() {measurement});
            }  else if (measurement.GetInt16() == 13) {
                result.Add(StringDecoder2.GetString(1580719152), new System.Collections.Generic.List<IMeasurement>() {measurement});
            }  else {
                result.Add(StringDecoder2.GetString(1580718429), new System.Collections.Generic.List<IMeasurement>() {measurement});
            }
            
        }        else {
            // These two registries are needed only to check the labels of type-35 parts in the
            // switch below.
            Registry2<CssValue3> registryItems = ((RegistryItem) engine.GetProperty(ValueKind2.RegistryItem)).GetRegistry();
            Registry2<CssValue3> keywords = ((KeywordValueType2) engine.GetProperty(ValueKind2.KeywordValueType)).GetRegistry();
            System.Collections.Generic.List<IMeasurement> taggedParts = new System.Collections.Generic.List<IMeasurement>();
            System.Collections.Generic.List<IMeasurement> plainParts = new System.Collections.Generic.List<IMeasurement>();
            System.Collections.Generic.IList<IMeasurement> parts = TokenSplitter.Split(measurement);
            foreach (IMeasurement part in parts) {
                switch (part.GetInt16()) {
                    case 13:
                        taggedParts.Add(part);
                        break;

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
                        plainParts.Add(part);
                        break;

                    case 35:
                        // The label is lowercased before lookup, so "Foo" and "foo" resolve to the
                        // same entry. The part is not listed here; the second pass places it.
                        string label = part.GetLabel().ToLowerInvariant();
                        if (registryItems.Lookup(label) == (CssValue3) null && keywords.Lookup(label) == (CssValue3) null) {
                            throw PropertyHandlerBase.CreateShort(part.GetInt16());
                        }
                        
                        break;

                    default:
                        throw PropertyHandlerBase.CreateShort(part.GetInt16());
                }
            }
            // A keyword fills the tagged slot only if it is still empty. For parts [35 "a", 14],
            // "a" becomes tagged and 14 stays plain. For [13, 35 "a"], "a" goes to plain.
            foreach (IMeasurement keywordPart in parts) {
                if (keywordPart.GetInt16() == 35) {
                    if (taggedParts.Count > 0) {
                        plainParts.Add(keywordPart);
                    }                     else {
                        taggedParts.Add(keywordPart);
                    }
                }
            }
            // For a case such as [13, 35 "a", 35 "b"], both keywords land in plain, plain then
            // holds 2 parts, and this throws with the type of the whole measurement rather than
            // the type of a part.
            if (plainParts.Count > 1 || taggedParts.Count > 1) {
                throw PropertyHandlerBase.CreateShort(measurement.GetInt16());
            }
            
            // In this branch both keys are always added, even when a list is empty.
            result.Add(StringDecoder2.GetString(1580718429), plainParts);
            result.Add(StringDecoder2.GetString(1580719152), taggedParts);
        }
        return result;
    }

}
