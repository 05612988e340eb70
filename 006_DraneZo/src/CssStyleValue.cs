/*
 * Parses CSS property value text into style values, using the parser reached from the owner
 * document of the given source. Both methods intern the property name and the value text in the
 * document's configuration name table before parsing. They differ only in the flag passed to
 * ParseValues and in how they handle the result array.
 */
using System;

[Scriptable]
[Tag("CSSStyleValue")]
internal sealed class CssStyleValue : ObservableModel
{
    [Tag("parse")]
    public static CssStyleValue Parse(DomDocument declarationSource, String propertyName, String value)
    {
        var mediaOrDocumentContext = Accessors.GetOwnerDocument(declarationSource);
        var queryContext = (XmlQueryContext)mediaOrDocumentContext.GetStatusReporter();
        NameTable5 file = mediaOrDocumentContext.GetConfiguration();
        var cssProperty = file.Intern(propertyName);
        var cssValueText = file.Intern(value);
        var result = queryContext.GetWriterSource().ParseValues(cssProperty, cssValueText, false);
        if (!result.IsSuccess())
        {
            throw result.GetException();
        }

        // Parse needs at least one value, so an empty successful result raises CreateError12
        // instead of returning null.
        if (result.GetValue().Length == 0)
        {
            throw ThrowHelper.CreateError12();
        }

        return result.GetValue()[0];
    }

    [Tag("parseAll")]
    public static CssStyleValue[] ParseAll(DomDocument declarationSource, String propertyName, String value)
    {
        var mediaContext = Accessors.GetOwnerDocument(declarationSource);
        var queryContext = (XmlQueryContext)mediaContext.GetStatusReporter();
        NameTable5 file = mediaContext.GetConfiguration();
        var cssProperty = file.Intern(propertyName);
        var cssValueText = file.Intern(value);
        var result = queryContext.GetWriterSource().ParseValues(cssProperty, cssValueText, true);
        if (!result.IsSuccess())
        {
            throw result.GetException();
        }

        // ParseAll returns the array as produced, with no length check.
        return result.GetValue();
    }
}
