/*
 * Turns the component values of a font-face style block into a StyleSheetBlock. ParseStylesheet
 * walks the block with a ComponentValueReader and hands each identifier to ParseDeclaration.
 * ParseDeclaration checks for a colon and dispatches on the descriptor name to the family, source,
 * typed-value and unicode-range helpers. All of these share the same reader and consume up to the
 * next semicolon, so the outer loop resumes at the following declaration. Parsed values are
 * written into the one result object. Unrecognised or malformed declarations are skipped, while
 * unexpected block-level tokens raise exceptions.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.Text;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;

internal static class CssFontFaceParser
{
  internal static StyleSheetBlock ParseStylesheet(SelectorBlock block)
  {
    // Parsing goes on only when the block's values are empty or are exactly one whitespace token;
    // any other shape returns null.
    if (!CollectionHelpers.IsEmpty<ComponentValue>(block.GetValues()) && (block.GetValues().Count != 1 || block.GetValues()[0].GetKind() != ComponentValue.BlockKind.Token || block.GetValues()[0].GetToken().GetParent() != CssTokenKind.WhitespaceToken))
      return null;
    // A block that passed the first check but whose contents are empty also yields null rather
    // than an empty result.
    if (block.GetValues().GetContents().Count == 0)
      return null;
    StyleSheetBlock result = new StyleSheetBlock();
    ComponentValueReader reader = new ComponentValueReader(block.GetValues());
    // Whitespace between declarations is skipped silently. A simple block or any other
    // non-identifier token aborts the whole parse with an exception.
    while (!reader.IsAtEnd())
    {
      ComponentValue value = reader.Consume();
      if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock)
        throw new InvalidOperationException(StringResolver.Resolve(-1069149418));
      if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.WhitespaceToken)
      {
        if (value.GetKind() == ComponentValue.BlockKind.Token && value.GetToken().GetParent() == CssTokenKind.IdentToken)
        {
          // Stepping back one value lets ParseDeclaration consume the identifier itself as the
          // descriptor name.
          reader.Rewind(1);
          CssFontFaceParser.ParseDeclaration(reader, result);
        }
        else
          throw new NotSupportedException(StringResolver.Resolve(-1069149444));
      }
    }
    return result;
  }

  private static void ParseDeclaration(ComponentValueReader reader, StyleSheetBlock result)
  {
    // The caller has already checked that this value is an identifier token, so the cast holds.
    string name = ((IdentifierValue) reader.Consume().GetToken()).GetName();
    reader.ConsumeWhitespace();
    ComponentValue value = reader.Consume();
    // Without a colon after the name, the declaration is discarded by skipping ahead to the next
    // semicolon.
    if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.ColonToken)
    {
      reader.ReadUntil(CssTokenKind.SemicolonToken, true);
    }
    else
    {
      reader.ConsumeWhitespace();
      // Names are compared case-insensitively against resolved descriptor names, and each branch
      // leaves the reader positioned after its declaration.
      if (name.Equals(StringResolver.Resolve(-1069069137), StringComparison.OrdinalIgnoreCase))
        CssFontFaceParser.ParseFontFamily(reader, result);
      else if (name.Equals(StringResolver.Resolve(-1069087735), StringComparison.OrdinalIgnoreCase))
      {
        CssFontFaceParser.ParseSources(reader, result);
      }
      else
      {
        if (name.Equals(StringResolver.Resolve(-1069149506), StringComparison.OrdinalIgnoreCase))
        {
          // Each typed branch parses a value, skips the rest of the declaration, and stores the
          // value only when it parsed, is not the default and is not a keyword; otherwise the
          // declaration leaves result unchanged.
          FontVariant? nullable = CssValueParser6.ParseValue<FontVariant>(reader);
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          // The value parsed here is passed to result.Weight.
          if (nullable.HasValue && !nullable.Value.IsDefault && !nullable.Value.IsKeyword())
          {
            result.Weight(nullable.Value);
            return;
          }
        }
        else if (name.Equals(StringResolver.Resolve(-1069149629), StringComparison.OrdinalIgnoreCase))
        {
          FontStretch? nullable = CssValueParser6.ParseValue<FontStretch>(reader);
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          // The value parsed here is passed to result.Style.
          if (nullable.HasValue && !nullable.Value.IsDefault && !nullable.Value.IsKeyword())
          {
            result.Style(nullable.Value);
            return;
          }
        }
        else if (name.Equals(StringResolver.Resolve(-1069149616), StringComparison.OrdinalIgnoreCase))
        {
          FontWeight? nullable = CssValueParser6.TryParseAfk(reader);
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          // The value parsed here is passed to result.Stretch.
          if (nullable.HasValue && !nullable.Value.IsDefault && !nullable.Value.IsKeyword())
          {
            result.Stretch(nullable.Value);
            return;
          }
        }
        else if (name.Equals(StringResolver.Resolve(-1069149594), StringComparison.OrdinalIgnoreCase))
        {
          FontStyle2? nullable = CssValueParser6.ParseValue<FontStyle2>(reader);
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          // The value parsed here is passed to result.Variant.
          if (nullable.HasValue && !nullable.Value.IsDefault && !nullable.Value.IsKeyword())
          {
            result.Variant(nullable.Value);
            return;
          }
        }
        else
        {
          if (name.Equals(StringResolver.Resolve(-1069069670), StringComparison.OrdinalIgnoreCase))
          {
            // ParseUnicodeRange consumes its own tokens, and its result is passed on even when it
            // is null after a malformed list.
            FontDescriptorBase.IntRangeSet ranges = CssFontFaceParser.ParseUnicodeRange(reader);
            result.Ranges(ranges);
            return;
          }
          // Any other descriptor name is ignored by skipping to the semicolon.
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
        }
      }
    }
  }

  private static void ParseFontFamily(ComponentValueReader reader, StyleSheetBlock result)
  {
    ComponentValue value = reader.Consume();
    // Only a single string or identifier token is accepted. Any further tokens, such as a
    // comma-separated fallback list, are skipped with the rest of the declaration.
    if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.StringToken && value.GetToken().GetParent() != CssTokenKind.IdentToken)
    {
      reader.ReadUntil(CssTokenKind.SemicolonToken, true);
    }
    else
    {
      string name = ((NamedDeclarationBase) value.GetToken()).GetName();
      result.FontFamily(name);
      reader.ReadUntil(CssTokenKind.SemicolonToken, true);
    }
  }

  private static void ParseSources(ComponentValueReader reader, StyleSheetBlock result)
  {
    // One DeclarationGroup collects every source in the list, and commas and whitespace between
    // sources are skipped.
    StyleSheetBlock.DeclarationGroup group = new StyleSheetBlock.DeclarationGroup();
    while (!reader.IsAtEnd())
    {
      ComponentValue value = reader.Consume();
      if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.WhitespaceToken && value.GetToken().GetParent() != CssTokenKind.CommaToken)
      {
        if (value.GetKind() == ComponentValue.BlockKind.Token && value.GetToken().GetParent() == CssTokenKind.UrlToken)
        {
          reader.Rewind(1);
          StyleSheetBlock.DeclarationGroup.FontFaceDeclaration urlSource = CssFontFaceParser.ParseUrlSource(reader);
          // A source that fails to parse makes the loop skip the rest of the declaration and stop,
          // keeping the sources already added.
          if (urlSource != null)
          {
            group.GetSources().Add((StyleSheetBlock.DeclarationGroup.IFontSource) urlSource);
            continue;
          }
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          break;
        }
        if (value.GetKind() == ComponentValue.BlockKind.FunctionBlock)
        {
          StyleSheetBlock.DeclarationGroup.NamedDeclaration localSource = CssFontFaceParser.ParseLocalSource(value.GetFunctionBlock());
          if (localSource != null)
          {
            group.GetSources().Add((StyleSheetBlock.DeclarationGroup.IFontSource) localSource);
            continue;
          }
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          break;
        }
        // A semicolon ends the list normally; any other token reaching this point throws with its
        // text.
        if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.SemicolonToken)
          throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069149579), (object) value.ToString()));
        break;
      }
    }
    // The group is added even when no source was recognised.
    result.GetDeclarationGroups().Add(group);
  }

  private static StyleSheetBlock.DeclarationGroup.FontFaceDeclaration ParseUrlSource(ComponentValueReader reader)
  {
    UrlTokenNode urlToken = reader.Consume().GetToken() as UrlTokenNode;
    if (urlToken == null)
      throw new InvalidOperationException(StringResolver.Resolve(-1069148735));
    FontType cssType = FontType.Undefined;
    reader.ConsumeWhitespace();
    ComponentValue value = reader.Consume();
    // An optional function right after the URL, with a matching name and exactly one argument,
    // supplies a type from its CSS name; otherwise the consumed value is pushed back for the
    // caller's loop.
    if (value.GetKind() == ComponentValue.BlockKind.FunctionBlock && value.GetFunctionBlock().GetTarget().GetName().Equals(StringResolver.Resolve(-1069074324), StringComparison.OrdinalIgnoreCase) && value.GetFunctionBlock().GetArguments().Count == 1)
    {
      cssType = FontType.ParseFromCssName(value.GetFunctionBlock().GetArguments()[0].ToString());
    }
    else
    {
      reader.Rewind(1);
    }
    string source = urlToken.GetName().Trim();
    // URLs that start with the resolved prefix are loaded through FontResourceLoader here; all
    // other URLs are kept as plain text.
    if (source.StartsWith(StringResolver.Resolve(-1069082198), StringComparison.OrdinalIgnoreCase))
    {
      TextSpan mime = StringHelpers.FindRangeAt(source, StringResolver.Resolve(-1069069058), false, false, 0, StringComparison.OrdinalIgnoreCase);
      FontType mimeType = mime == null ? FontType.Undefined : FontType.ParseFromMime(mime.Value());
      // TruncateAtMarker searches right-to-left, and a missing marker is treated as a malformed
      // source.
      string url = StringHelpers.TruncateAtMarker(source, StringResolver.Resolve(-1069148738), false, StringHelpers.Direction.Rtl, StringComparison.OrdinalIgnoreCase);
      if (url == null)
        throw new InvalidOperationException(StringResolver.Resolve(-1069148856));
      // A fresh GUID gives every loaded font resource its own identifier prefix, even when the
      // same URL appears twice.
      string idPrefix = StringResolver.Resolve(-1069148916) + Guid.NewGuid().ToString();
      int index = url.IndexOf('?');
      // The text is cut at the first '?' only when it is not at index 0; for example "a.woff?v=1"
      // becomes "a.woff".
      if (index > 0)
        url = url.Substring(0, index);
      FontResourceBase fontResource = FontResourceLoader.LoadFontFromPath(url, idPrefix, FontType.GetFirstDefined(new FontType[] { mimeType, cssType }));
      // The load prefers the MIME type over the CSS type, but the stored type prefers CSS, then
      // MIME, then the loaded resource's own type. For example, an undefined CSS type with a
      // defined MIME type gives the MIME type in both places.
      FontType firstDefined = FontType.GetFirstDefined(new FontType[] { cssType, mimeType, fontResource != null ? fontResource.Type : FontType.Undefined });
      return StyleSheetBlock.DeclarationGroup.FontFaceDeclaration.Create(fontResource, firstDefined);
    }
    return StyleSheetBlock.DeclarationGroup.FontFaceDeclaration.Create(source, cssType);
  }

  private static StyleSheetBlock.DeclarationGroup.NamedDeclaration ParseLocalSource(ArgumentList function)
  {
    // A function with any other name is not a local source, and the null result makes ParseSources
    // abandon the declaration.
    if (!function.GetTarget().GetName().Equals(StringResolver.Resolve(-1069148905), StringComparison.OrdinalIgnoreCase))
      return null;
    List<ComponentValue> arguments = function.GetArguments();
    StringBuilder builder = StringBuilderPool.Acquire();
    // The argument values are joined with no separator and then unquoted, so both quoted and bare
    // names end up as plain text.
    foreach (ComponentValue value in arguments)
      builder.Append(value.ToString());
    return new StyleSheetBlock.DeclarationGroup.NamedDeclaration(MarkupWriter.Unquote(StringBuilderPool.Release(builder)));
  }

  /// <summary>
  /// Each unicode-range token adds one start/end pair; whitespace and commas between them are
  /// skipped and a semicolon ends the list.
  /// </summary>
  private static FontDescriptorBase.IntRangeSet ParseUnicodeRange(ComponentValueReader reader)
  {
    FontDescriptorBase.IntRangeSet ranges = new FontDescriptorBase.IntRangeSet();
    while (!reader.IsAtEnd())
    {
      ComponentValue value = reader.Consume();
      if (value.GetKind() != ComponentValue.BlockKind.Token || value.GetToken().GetParent() != CssTokenKind.WhitespaceToken && value.GetToken().GetParent() != CssTokenKind.CommaToken)
      {
        if (value.GetKind() == ComponentValue.BlockKind.Token && value.GetToken().GetParent() == CssTokenKind.UnicodeRangeToken)
        {
          UnicodeRange range = (UnicodeRange) value.GetToken();
          ranges.GetRanges().Add(new KeyValuePair<int, int>(range.Start(), range.End()));
        }
        else
        {
          if (value.GetKind() == ComponentValue.BlockKind.Token && value.GetToken().GetParent() == CssTokenKind.SemicolonToken)
            break;
          // Any other token discards the entire descriptor: the rest is skipped and null is
          // returned, even when earlier ranges were collected.
          reader.ReadUntil(CssTokenKind.SemicolonToken, true);
          return null;
        }
      }
    }
    return ranges;
  }
}
