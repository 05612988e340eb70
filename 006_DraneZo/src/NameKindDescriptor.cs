/*
 * Describes a non-inherited property of kind NameKind whose initial value is a one-item list
 * holding NameDefault, and whose single decoded keyword maps to that same value. ComputeValue
 * walks a token chain through Floor, with item tokens and separator tokens strictly alternating.
 * It returns the converted items as a list.
 */
using System.Collections.Generic;

internal sealed class NameKindDescriptor : NamedValueParser
{
    private static readonly Registry2<CssValue3> keywords;

    static NameKindDescriptor()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580411237), ValueCatalog.Palette.NameDefault);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381406);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.NameKind;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(true, new CssValue3[] { ValueCatalog.Palette.NameDefault });
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        List<CssValue3> values = new List<CssValue3>();
        while (true)
        {
            // Each item token must report code 35 and is converted by the base parser; any other
            // code throws at once with that code.
            if (token.GetInt16() == 35)
            {
                values.Add(base.ComputeValue(token, engine));
            }
            else
            {
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }

            token = token.Floor();
            if (token != null)
            {
                // After an item, the next token, if any, must report code 0.
                if (token.GetInt16() != 0)
                {
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
                }
                IMeasurement separator = token;
                token = token.Floor();
                // A separator with nothing after it throws using the separator's code, so the
                // chain must end right after an item.
                if (token == null)
                {
                    throw PropertyHandlerBase.CreateShort(separator.GetInt16());
                }
            }
            else
            {
                break;
            }
        }
        return new CssValueList(true, values);
    }
}
