/*
 * Resolves a property key to a value for a parse context. One particular key goes straight to the
 * base resolver. Other keys pass through MapAlias and a lookup, and the two ids 167 and 168 are
 * then replaced by one of ids 169 to 177, chosen by the value of property 108 in the context. Keys
 * the lookup cannot find are evaluated as formulas, and any non-null result goes through
 * ApplyResult.
 */
using System;

/// <summary>
/// Resolves properties whose mapping depends on another property of the parse context.
/// </summary>
internal sealed class PropertyResolver2 : InternedKey.KeyResolver
{
    public override Value2 ResolveTarget(ParseContext context, string key, TreeNodeBase node)
    {
        if (StringDecoder2.GetString(1580722336).Equals(key))
        {
            // This key skips the alias, remapping and ApplyResult steps in this method.
            return base.ResolveTarget(context, key, node);
        }

        Value2 equivalent;
        Value2 direction;
        string converted = MapAlias(key);
        equivalent = LookupKey(converted);
        // An id of -1 marks a key that the lookup could not find.
        int code = equivalent != null ? equivalent.GetId() : -1;
        if (code == 167 || code == 168)
        {
            // The id of property 108's value selects the replacement; a value matching no case
            // leaves the looked-up 167 or 168 key unchanged.
            direction = context.GetPropertyValue(108);
            if (code == 167)
            {
                // For id 167: PR_OVERFLOW gives 170, then PR_PADDING through PR_PADDING_LEFT give
                // 171 to 176 in order, and both PR_PADDING_RIGHT and PR_PADDING_START give 177.
                switch ((PropertyId)direction.GetId())
                {
                    case PropertyId.PR_OVERFLOW:
                        equivalent = InternedKey.Create(170, StringDecoder2.GetString(1581130201));
                        break;
                    case PropertyId.PR_PADDING:
                        equivalent = InternedKey.Create(171, StringDecoder2.GetString(1580687131));
                        break;
                    case PropertyId.PR_PADDING_AFTER:
                        equivalent = InternedKey.Create(172, StringDecoder2.GetString(1580685425));
                        break;
                    case PropertyId.PR_PADDING_BEFORE:
                        equivalent = InternedKey.Create(173, StringDecoder2.GetString(1580639258));
                        break;
                    case PropertyId.PR_PADDING_BOTTOM:
                        equivalent = InternedKey.Create(174, StringDecoder2.GetString(1580639919));
                        break;
                    case PropertyId.PR_PADDING_END:
                        equivalent = InternedKey.Create(175, StringDecoder2.GetString(1580951842));
                        break;
                    case PropertyId.PR_PADDING_LEFT:
                        equivalent = InternedKey.Create(176, StringDecoder2.GetString(1580642107));
                        break;
                    case PropertyId.PR_PADDING_RIGHT:
                    case PropertyId.PR_PADDING_START:
                        equivalent = InternedKey.Create(177, StringDecoder2.GetString(1580951860));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // For id 168 the results are lower than for 167: PR_OVERFLOW and PR_PADDING both
                // give 169, PR_PADDING_START gives 176, and PR_PADDING_AFTER gives 170 where 167
                // gives 172.
                switch ((PropertyId)direction.GetId())
                {
                    case PropertyId.PR_OVERFLOW:
                    case PropertyId.PR_PADDING:
                        equivalent = InternedKey.Create(169, StringDecoder2.GetString(1580683341));
                        break;
                    case PropertyId.PR_PADDING_AFTER:
                        equivalent = InternedKey.Create(170, StringDecoder2.GetString(1581130201));
                        break;
                    case PropertyId.PR_PADDING_BEFORE:
                        equivalent = InternedKey.Create(171, StringDecoder2.GetString(1580687131));
                        break;
                    case PropertyId.PR_PADDING_BOTTOM:
                        equivalent = InternedKey.Create(172, StringDecoder2.GetString(1580685425));
                        break;
                    case PropertyId.PR_PADDING_END:
                        equivalent = InternedKey.Create(173, StringDecoder2.GetString(1580639258));
                        break;
                    case PropertyId.PR_PADDING_LEFT:
                        equivalent = InternedKey.Create(174, StringDecoder2.GetString(1580639919));
                        break;
                    case PropertyId.PR_PADDING_RIGHT:
                        equivalent = InternedKey.Create(175, StringDecoder2.GetString(1580951842));
                        break;
                    case PropertyId.PR_PADDING_START:
                        equivalent = InternedKey.Create(176, StringDecoder2.GetString(1580642107));
                        break;
                    default:
                        break;
                }
            }
        }
        else if (code == -1)
        {
            // Only a key with no lookup entry is parsed as a formula, evaluated in a scope built
            // from this resolver and the context.
            equivalent = FormulaParser.Evaluate(key, new ScopeContext(this, context));
        }

        if (equivalent != null)
        {
            // Remapped, looked-up and formula results all pass through ApplyResult; a null result
            // is returned as is.
            equivalent = ApplyResult(equivalent, context, node);
        }

        return equivalent;
    }
}
