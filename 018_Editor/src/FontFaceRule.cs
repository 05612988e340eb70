/*
 * Models a font-face rule that holds font resources and import URLs next to the descriptor values
 * inherited from FontDescriptorBase. BuildFrom copies the descriptors from a parsed
 * StyleSheetBlock, then walks each declaration group's sources: a NamedDeclaration adds an import
 * URL, and a FontFaceDeclaration adds a font taken from the document, from a resolver delegate or
 * from the supplied fonts. Any other source type throws. SerializeTo writes the rule name, the
 * family, the source list and then every non-default descriptor, and Serialize captures that same
 * output through a pooled StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;

internal sealed partial class FontFaceRule : FontDescriptorBase
{
    /// <summary>
    /// Font resources resolved by BuildFrom, serialized in order by ToHtmlString.
    /// </summary>
    private readonly List<FontResourceBase> _fonts;
    /// <summary>
    /// Import URLs taken from NamedDeclaration sources.
    /// </summary>
    private readonly List<string> _imports;

    internal FontFaceRule()
    {
        _fonts = new List<FontResourceBase>();
        _imports = new List<string>();
    }

    internal FontFaceRule(string fontFamily) : this()
    {
        FontFamily(fontFamily);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by a caller alter this rule.
    /// </summary>
    internal List<FontResourceBase> GetFontResources()
    {
        return _fonts;
    }

    /// <summary>
    /// Returns the live import URL list that BuildFrom fills.
    /// </summary>
    internal List<string> GetFamilyNames()
    {
        return _imports;
    }

    public override bool IsEmpty
    {
        get
        {
            // True only when the family is not blank and at least one font or import exists;
            // SerializeTo writes the source list only in that case.
            return !StringHelpers.IsBlank(FontFamily()) &&
                   (!CollectionHelpers.IsEmpty(_fonts) ||
                    !CollectionHelpers.IsEmpty(_imports));
        }
    }

    public override string Serialize(ISerializationOptions options)
    {
        var builder = StringBuilderPool.Acquire();
        // The writer is disposed before Release, so all output is in the builder when its text is
        // taken.
        using (var writer = new StringWriter(builder))
        {
            SerializeTo(options, writer);
        }
        return StringBuilderPool.Release(builder);
    }

    public override void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        writer.Write(ShortName);
        writer.Write(StringResolver.Resolve(-1069069167));

        if (options.IsPrettyPrint)
        {
            writer.WriteLine();
        }

        if (!StringHelpers.IsBlank(FontFamily()))
        {
            MarkupWriter.WriteAttribute(
                StringResolver.Resolve(-1069069137),
                MarkupWriter.Quote(FontFamily(), options.QuoteChar),
                options,
                writer);
        }

        if (IsEmpty)
        {
            if (options.IsPrettyPrint)
            {
                writer.Write('\t');
            }

            writer.Write(StringResolver.Resolve(-1069087735));
            writer.Write(StringResolver.Resolve(-1069069650));

            if (!CollectionHelpers.IsEmpty(_imports))
            {
                // Every import except the last is followed by a separator, so no separator trails;
                // for example, imports a and b give a's entry, the separator, then b's entry.
                for (int i = 0; i < _imports.Count - 1; i++)
                {
                    var import = _imports[i];
                    writer.Write(StringResolver.Resolve(-1069068849));
                    writer.Write((char)options.QuoteChar);
                    writer.Write(import);
                    writer.Write((char)options.QuoteChar);
                    writer.Write(')');
                    writer.Write(StringResolver.Resolve(-1069084250));
                }

                var last = _imports[_imports.Count - 1];
                writer.Write(StringResolver.Resolve(-1069068849));
                writer.Write((char)options.QuoteChar);
                writer.Write(last);
                writer.Write((char)options.QuoteChar);
                writer.Write(')');
            }

            if (!CollectionHelpers.IsEmpty(_fonts))
            {
                // A separator goes between the two sections only when both imports and fonts
                // exist.
                if (!CollectionHelpers.IsEmpty(_imports))
                {
                    writer.Write(StringResolver.Resolve(-1069084250));
                    if (options.IsPrettyPrint)
                    {
                        writer.WriteLine();
                    }
                }

                // Uses the same all-but-last pattern as the import loop.
                for (int i = 0; i < _fonts.Count - 1; i++)
                {
                    ToHtmlString(_fonts[i], options, writer);
                    writer.Write(StringResolver.Resolve(-1069084250));
                }
                ToHtmlString(_fonts[_fonts.Count - 1], options, writer);
            }

            writer.Write(StringResolver.Resolve(-1069069644));
            if (options.IsPrettyPrint)
            {
                writer.WriteLine();
            }
        }

        // Each descriptor is written only when it differs from its default, and Ranges only when
        // it is not null.
        if (!Weight().IsDefault)
        {
            Weight().SerializeTo(options, writer);
        }

        if (!Style().IsDefault)
        {
            Style().SerializeTo(options, writer);
        }

        if (!Stretch().IsDefault)
        {
            Stretch().SerializeTo(options, writer);
        }

        if (!Variant().IsDefault)
        {
            Variant().SerializeTo(options, writer);
        }

        if (Ranges() != null)
        {
            Ranges().SerializeTo(options, writer);
        }

        writer.Write(StringResolver.Resolve(-1069069123));
    }

    /// <summary>
    /// Writes one source entry. With EmbedResources, the quoted part is built from the font type's
    /// MimeCode and TextContent; without it, the quoted part is the relative root followed by the
    /// file name. The font type's CssName, also quoted, comes last.
    /// </summary>
    private static void ToHtmlString(FontResourceBase font, ISerializationOptions options, TextWriter writer)
    {
        if (font == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069069131));
        }

        if (options == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069069246));
        }

        if (writer == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069069217));
        }

        writer.Write(StringResolver.Resolve(-1069069099));
        writer.Write((char)options.QuoteChar);

        if (options.EmbedResources)
        {
            writer.Write(StringResolver.Resolve(-1069069086));
            writer.Write(font.Type.MimeCode);
            writer.Write(StringResolver.Resolve(-1069069058));
            writer.Write(font.TextContent);
        }
        else
        {
            // A blank RelativeRoot becomes an empty string, so the file name is written on its
            // own.
            var relativeRoot = StringHelpers.IsBlank(options.RelativeRoot) ? string.Empty : options.RelativeRoot;
            writer.Write(relativeRoot);
            writer.Write(font.FilenameWithExtension);
        }

        writer.Write((char)options.QuoteChar);
        writer.Write(StringResolver.Resolve(-1069084235));
        writer.Write(StringResolver.Resolve(-1069069228));
        writer.Write((char)options.QuoteChar);
        writer.Write(font.Type.CssName);
        writer.Write((char)options.QuoteChar);
        writer.Write(StringResolver.Resolve(-1069084235));
    }

    /// <summary>
    /// Only parseResult is required; when getFontFunc is null, fonts are found by testing each
    /// candidate in fonts with Match.
    /// </summary>
    internal static FontFaceRule BuildFrom(StyleSheetBlock parseResult, IEnumerable<FontResourceBase> fonts, FontResourceResolver getFontFunc)
    {
        if (parseResult == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069069211));
        }

        var result = new FontFaceRule();

        result.FontFamily(parseResult.FontFamily());
        result.Weight(parseResult.Weight());
        result.Style(parseResult.Style());
        result.Stretch(parseResult.Stretch());
        result.Variant(parseResult.Variant());
        result.Ranges(parseResult.Ranges());

        foreach (var declarationGroup in parseResult.GetDeclarationGroups())
        {
            foreach (var fontSource in declarationGroup.GetSources())
            {
                var importDeclaration = fontSource as NamedDeclaration;
                if (importDeclaration != null)
                {
                    result._imports.Add(importDeclaration.GetImportUrl());
                    continue;
                }

                var declaration = fontSource as FontFaceDeclaration;
                if (declaration != null)
                {
                    // A font carried inside the document is used directly, and neither the
                    // resolver nor the matching is consulted.
                    if (declaration.IsFontContainedInDocument())
                    {
                        result._fonts.Add(declaration.GetFont());
                        continue;
                    }

                    // When a resolver is given it is the only lookup: a null result drops this
                    // source without falling back to Match.
                    if (getFontFunc != null)
                    {
                        var font = getFontFunc(declaration.GetFontSourceUrl(), fonts);
                        if (font != null)
                        {
                            result._fonts.Add(font);
                        }

                        continue;
                    }

                    // Takes the first candidate Match accepts, or null, in which case the source
                    // adds nothing.
                    var matchedFont = CollectionHelpers.Find(fonts, f => Match(declaration, f), null);
                    if (matchedFont != null)
                    {
                        result._fonts.Add(matchedFont);
                    }

                    continue;
                }

                // Source types other than the two handled above throw, and the message names the
                // unexpected type.
                throw new InvalidOperationException(
                    string.Format(StringResolver.Resolve(-1069069198), fontSource.GetType().FullName));
            }
        }

        return result;
    }

    /// <summary>
    /// Receives the declaration's source URL and the full candidate list, and returns a font, or
    /// null to skip the source.
    /// </summary>
    internal delegate FontResourceBase FontResourceResolver(string fontSourceUrl, IEnumerable<FontResourceBase> fonts);
}
