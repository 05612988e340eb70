/// <summary>
/// Maps an element id and a property id to an interned key built from a fixed number and a decoded
/// string. The property id is read from the passed value. Only element ids 1 and 203 are
/// recognised. Any other combination yields null. The node and context arguments are not read here.
/// </summary>
internal sealed class ElementErrorResolver : IShapeTransformer
{
    public Value2 ResolveNode(int elementId, Value2 value, ResolverNode node, ParseContext context)
    {
        // The value's id is cast straight to PropertyId, so ids that match no listed member simply
        // fall through both switches.
        PropertyId propertyId = (PropertyId)value.GetId();
        if (elementId == 1)
        {
            switch (propertyId)
            {
                case PropertyId.FO_BASIC_LINK:
                    return InternedKey.Create(1, StringDecoder2.GetString(1579517469));
                case PropertyId.FO_PAGE_NUMBER_CITATION:
                    return InternedKey.Create(51, StringDecoder2.GetString(1581165997));
                case PropertyId.PR_FORMAT:
                case PropertyId.PR_LEADER_ALIGNMENT:
                    return InternedKey.Create(110, StringDecoder2.GetString(1579516842));
                case PropertyId.PR_RETRIEVE_BOUNDARY_WITHIN_TABLE:
                    return InternedKey.Create(206, StringDecoder2.GetString(1579517499));
                case PropertyId.PR_SCALING:
                    return InternedKey.Create(215, StringDecoder2.GetString(1579517679));
            }
        }
        else if (elementId == 203)
        {
            // For element 203 the first three property ids share one key (136), while under
            // element 1 each of them gets its own key.
            switch (propertyId)
            {
                case PropertyId.FO_BASIC_LINK:
                case PropertyId.FO_PAGE_NUMBER_CITATION:
                case PropertyId.PR_LEADER_ALIGNMENT:
                    return InternedKey.Create(136, StringDecoder2.GetString(1580882452));
                case PropertyId.PR_FORMAT:
                    // The remaining cases return the same number and string pairs as the element 1
                    // branch, so only the first group differs between the two elements.
                    return InternedKey.Create(110, StringDecoder2.GetString(1579516842));
                case PropertyId.PR_RETRIEVE_BOUNDARY_WITHIN_TABLE:
                    return InternedKey.Create(206, StringDecoder2.GetString(1579517499));
                case PropertyId.PR_SCALING:
                    return InternedKey.Create(215, StringDecoder2.GetString(1579517679));
            }
        }
        // Reached when the element id is neither 1 nor 203, or when the property id is not listed
        // under that element.
        return null;
    }
}
