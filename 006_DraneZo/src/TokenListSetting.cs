/*
 * String setting parsed into a zfz token list, split on spaces or on commas according to the flu
 * style passed at construction. Validate passes a resource string to context.btyh for the
 * Deprecated style and then returns the base result.
 */
using System;
using System.Collections.Generic;

internal sealed partial class TokenListSetting : qba<zfz, string>
{
    public TokenListSetting(ier context, string name, flu style, string defaultValue)
        : base(context, name, defaultValue)
    {
        this.style = style;
    }

    internal override zfz Parse(string text)
    {
        bool isNull = text == null;
        if (isNull)
        {
            text = grfp();
        }
        bool spaceSeparated = this.style == flu.SpaceSeparated;
        zfz result;
        if (spaceSeparated)
        {
            // Only the space character separates tokens, and repeated spaces are dropped: "a  b c"
            // gives a, b, c, and tabs stay inside tokens.
            result = new zfz(new List<string>(text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
        }
        else
        {
            text = text.Trim();
            // Blank text gives an empty list, but inner empty items survive: " x , ,y " gives x,
            // "", y. Every style except SpaceSeparated takes this branch, Deprecated included.
            List<string> items = (text.Equals(string.Empty) ? new List<string>() : new List<string>(text.Split(new char[] { ',' })));
            for (int i = 0; i < items.Count; i++)
            {
                items[i] = items[i].Trim();
            }
            result = new zfz(items);
        }
        return result;
    }

    protected override void __n8129093aca8755cede194054(zfz values)
    {
        // exjs runs once before any item is added with exjy.
        this.__na932e953bd7dee836a00410c().exjs();
        foreach (string item in values)
        {
            this.__na932e953bd7dee836a00410c().exjy(item);
        }
    }

    protected override zfz FromList(List<string> values)
    {
        List<string> list = values;
        return new zfz(list);
    }

    protected override string Validate(esl context)
    {
        bool deprecated = this.style == flu.Deprecated;
        if (deprecated)
        {
            context.btyh(ResourceStrings.GetText(-924833437));
        }
        return base.Validate(context);
    }

    private readonly flu style;
}
