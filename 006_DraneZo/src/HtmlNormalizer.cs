/*
 * Rewrites markup in one left-to-right pass. Plain characters collect in a pending buffer, and
 * entity references are decoded or re-wrapped into that same buffer. Each tag first flushes the
 * buffer through KeepText and then appends its rebuilt form from FormatStartTag or FormatEndTag.
 * DecodeEntity maps five entity names to single characters, and EncodeEntity wraps any other name
 * back as &name;. Running off the end of the text while seeking ';' or '>' is caught and ends the
 * pass.
 */
using System;
using System.Text;

internal sealed class HtmlNormalizer
{
    public string NormalizeMarkup(MarkupSource source)
    {
        int index;
        string text = source.ToString();
        int start;
        StringBuilder pending;
        string entity;
        StringBuilder result = new StringBuilder();
        pending = new StringBuilder();
        index = 0;
        start = 0;
        try
        {
            // The inner scans also advance index, so after an entity or tag it rests on the ';' or
            // '>' and this loop's increment steps past it.
            for (; index < text.Length; index++)
            {
                switch (text[index])
                {
                    case '&':
                        index++;
                        start = index;
                        // If no ';' follows, or '&' is the last character, text[index] reaches
                        // text.Length and throws; the partial entity is dropped and the catch
                        // runs.
                        for (; text[index] != ';'; index++)
                        {
                        }
                        entity = text.Substring(start, index - start);
                        // These are the same five names DecodeEntity checks; a name outside them,
                        // say foo, is appended as "&foo;".
                        if (entity.Equals(ResourceStrings.gsqx(644172332))
                            || entity.Equals(ResourceStrings.gsqx(644264820))
                            || entity.Equals(ResourceStrings.gsqx(643932987))
                            || entity.Equals(ResourceStrings.gsqx(644256716))
                            || entity.Equals(ResourceStrings.gsqx(644293305)))
                        {
                            pending.Append(DecodeEntity(entity));
                        }
                        else
                        {
                            pending.Append(EncodeEntity(entity));
                        }
                        continue;
                    case '<':
                        // Text gathered before the tag, decoded entities included, is flushed here
                        // so output order follows input order.
                        if (pending.Length > 0)
                        {
                            result.Append(KeepText(pending.ToString()));
                            pending = new StringBuilder();
                        }
                        index++;
                        start = index;
                        for (; text[index] != '>'; index++)
                        {
                        }
                        // For "</p>" start sits on '/', so "p" is passed on; "<div id=x>" passes
                        // "div id=x" and comes back unchanged.
                        if (text[start] == '/')
                        {
                            result.Append(FormatEndTag(text.Substring(start + 1, index - (start + 1))));
                        }
                        else
                        {
                            result.Append(FormatStartTag(text.Substring(start, index - start)));
                        }
                        continue;
                }
                pending.Append(text[index]);
            }
        }
        catch (IndexOutOfRangeException)
        {
            // A resource string is appended in place of the unterminated entity or tag; text
            // already pending is still flushed after it.
            result.Append(ResourceStrings.gsqx(644293292));
        }
        if (pending.Length > 0)
        {
            result.Append(KeepText(pending.ToString()));
        }
        return result.ToString();
    }

    protected internal string DecodeEntity(string entity)
    {
        StringBuilder result = new StringBuilder();
        if (entity.Equals(ResourceStrings.gsqx(644172332)))
        {
            result.Append('&');
        }
        else if (entity.Equals(ResourceStrings.gsqx(644264820)))
        {
            result.Append('>');
        }
        else if (entity.Equals(ResourceStrings.gsqx(643932987)))
        {
            result.Append('<');
        }
        else if (entity.Equals(ResourceStrings.gsqx(644256716)))
        {
            result.Append('"');
        }
        else if (entity.Equals(ResourceStrings.gsqx(644293305)))
        {
            result.Append('\'');
        }
        // An unmatched name yields an empty string, though NormalizeMarkup only calls this for the
        // five matched names.
        return result.ToString();
    }

    protected internal string EncodeEntity(string entity)
    {
        StringBuilder result = new StringBuilder();
        result.Append('&').Append(entity).Append(';');
        return result.ToString();
    }

    protected internal string FormatStartTag(string tag)
    {
        StringBuilder result = new StringBuilder().Append('<').Append(tag).Append('>');
        return result.ToString();
    }

    protected internal string FormatEndTag(string tag)
    {
        StringBuilder result = new StringBuilder(ResourceStrings.gsqx(643851534)).Append(tag).Append('>');
        return result.ToString();
    }

    protected internal string KeepText(string text)
    {
        string result = text;
        return result;
    }

    public static void Run(string[] args)
    {
        MarkupSource source = new MarkupSource(ResourceStrings.gsqx(644293343));
        HtmlNormalizer normalizer = new HtmlNormalizer();
    }
}
