/*
 * Turns a list of parsed CSS nodes into style objects. BuildStylesheet and ParseRules walk the
 * top-level nodes: qualified rules go through ParseStyleBlock (a selector group plus a braced
 * declaration block), and at-rules go through ParseAtRule, which picks a loader from the at-rule
 * name. A declaration block passes through ParseDeclarationBlock into ParseDeclarations, which
 * calls ParseDeclaration once per property; that method picks a value parser from a hash of the
 * lowercased name, and most branches then skip ahead to the next semicolon. Every parser advances
 * the same ComponentValueReader, so where one parser stops reading decides where the next one
 * starts. ParsePropertyValue reads one generic value, and ParseRulesInto reparses a nested block
 * and attaches the results to a parent node.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Every member is static and works only through its arguments, so there is no shared state between
/// calls.
/// </summary>
internal static class CssTreeParser
{
	/// <summary>
	/// Builds a stylesheet named sourceName from top-level nodes. Qualified rules
	/// (DeclarationBlock2) become StyleBlock entries, and duplicates are handled by the merge mode
	/// in settings. At-rules (SelectorBlock) become items added directly. It throws on an empty
	/// node list, a null node, a node of any other type, or a duplicate that the merge mode
	/// forbids.
	/// </summary>
	internal static CssStylesheet BuildStylesheet(List<CssNode> nodes, string sourceName, MergeSettings settings, ValueItemList messages)
	{
		// A null message sink is replaced by ValueItemList.Empty, so the helpers below can add
		// messages without checking for null.
		if (messages == null)
		{
			messages = ValueItemList.Empty;
		}
		// An empty node list is rejected here, before nodes[start] is read below.
		if (CollectionHelpers.IsEmpty(nodes))
		{
			throw new ArgumentException(StringResolver.GetString(-1069135216), StringResolver.GetString(-1069135281));
		}
		CssStylesheet stylesheet = new CssStylesheet(sourceName);
		StyleBlock block;
		int start = 0;
		// Only the first node is checked for a charset rule; the as-cast gives null when that node
		// is a qualified rule. When a charset is found, its encoding is applied to the stylesheet
		// and the loop starts at index 1, so the rule is not handled a second time.
		CharsetRule? charset = CharsetRule.TryCreate(nodes[start] as SelectorBlock);
		if (charset.HasValue)
		{
			stylesheet.SetEncoding(charset.Value.GetEncoding());
			start++;
		}
		for (int i = start; i < nodes.Count; i++)
		{
			CssNode node = nodes[i];
			// A null entry in the node list is an error; it is not skipped.
			if (node == null)
			{
				throw new InvalidOperationException(StringResolver.GetString(-1069135292));
			}
			if (node is DeclarationBlock2 declarationBlock)
			{
				// A null result means the prelude gave no selector group; the rule is then dropped
				// and nothing is added.
				block = ParseStyleBlock(declarationBlock, messages);
				if (block != null)
				{
					// Duplicates are found by the block's source. The first block with a given
					// source is added as is, and only later blocks with the same source go through
					// the merge mode.
					if (!stylesheet.GetBlocks().Contains(block.GetSource()))
					{
						stylesheet.GetBlocks().Add(block);
					}
					else if (settings.GetMergeMode() == MergeSettings.MergeMode.Strict)
					{
						// In Strict mode one particular source text is exempt: its declarations
						// are merged into the existing declaration, fetched with the create flag
						// set to true, instead of raising an error. Every other duplicate throws,
						// and the message reports the new block's declaration count, the sheet
						// name and the source.
						if (block.GetSource().ToString() == StringResolver.GetString(-1069059709))
						{
							stylesheet.GetDeclaration(block.GetSource(), true).GetContents().MergeFrom(block.GetContents(), true);
							continue;
						}
						throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069135317), block.GetContents().Count, stylesheet.GetSourceName(), block.GetSource().ToString()));
					}
					else if (settings.GetMergeMode() == MergeSettings.MergeMode.MergeDifferent)
					{
						// MergeDifferent and MergeLastWins differ only in the flag passed to
						// Merge: false here and true in the next branch.
						stylesheet.GetBlocks().Merge(block, false);
					}
					else if (settings.GetMergeMode() == MergeSettings.MergeMode.MergeLastWins)
					{
						stylesheet.GetBlocks().Merge(block, true);
					}
					else
					{
						// A mode not handled above is an error rather than being ignored, so any
						// new MergeMode value needs its own branch here.
						throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069134476), settings.GetMergeMode().ToString()));
					}
				}
				// This continue skips the at-rule check and the error below, whether or not the
				// block was kept.
				continue;
			}
			if (node is SelectorBlock atRuleBlock)
			{
				// ParseAtRule returns null for an unknown at-rule after recording a message, so
				// such rules add nothing to the sheet.
				CssItem item = ParseAtRule(atRuleBlock, messages);
				if (item != null)
				{
					// Items whose AtRuleKeyword is the default value go through TryAddItem as an
					// Element2; all other items use Add.
					if (item.AtRuleKeyword() == default)
					{
						stylesheet.TryAddItem((Element2)item);
					}
					else
					{
						stylesheet.Add(item);
					}
				}
				continue;
			}
			// This is reached only for a node that is neither a DeclarationBlock2 nor a
			// SelectorBlock.
			throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069134611), node.GetType().FullName));
		}
		return stylesheet;
	}

	/// <summary>
	/// Performs the same walk as BuildStylesheet but returns a flat list in source order, with no
	/// deduplication, merging or encoding handling. ParseRulesInto uses it for nested blocks.
	/// </summary>
	internal static List<Element2> ParseRules(List<CssNode> nodes, ValueItemList messages)
	{
		if (messages == null)
		{
			messages = ValueItemList.Empty;
		}
		if (CollectionHelpers.IsEmpty(nodes))
		{
			throw new ArgumentException(StringResolver.GetString(-1069135216), StringResolver.GetString(-1069134659));
		}
		// The capacity equals the node count, which is the most entries the list can receive.
		List<Element2> list = new List<Element2>(nodes.Count);
		int start = 0;
		CharsetRule? charset = CharsetRule.TryCreate(nodes[start] as SelectorBlock);
		// Here a leading charset rule is kept as the first list element instead of being turned
		// into an encoding.
		if (charset.HasValue)
		{
			list.Add((Element2)charset.Value);
			start++;
		}
		for (int i = start; i < nodes.Count; i++)
		{
			CssNode node = nodes[i];
			if (node == null)
			{
				throw new InvalidOperationException(StringResolver.GetString(-1069135292));
			}
			if (node is DeclarationBlock2 declarationBlock)
			{
				StyleBlock item = ParseStyleBlock(declarationBlock, messages);
				list.Add((Element2)item);
			}
			else if (node is SelectorBlock atRuleBlock)
			{
				// Unknown at-rules give null and are left out of the list.
				CssItem item = ParseAtRule(atRuleBlock, messages);
				if (item != null)
				{
					list.Add((Element2)item);
				}
			}
			else
			{
				throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069134611), node.GetType().FullName));
			}
		}
		return list;
	}

	/// <summary>
	/// Parses the prelude tokens as a selector group and the braced block as declarations.
	/// Declarations are parsed only after the selectors succeed, so a rule with unusable selectors
	/// adds no declaration messages.
	/// </summary>
	private static StyleBlock ParseStyleBlock(DeclarationBlock2 block, ValueItemList messages)
	{
		SelectorGroup selectors = SelectorParser.ParseTokens(block.GetPrelude(), messages);
		if (selectors == null)
		{
			return null;
		}
		DeclarationCollection declarations = ParseDeclarationBlock(block.GetBlock(), messages);
		return new StyleBlock(selectors, declarations);
	}

	/// <summary>
	/// Picks one of six branches from the at-rule name, compared case-insensitively. Only the
	/// stylesheet and import branches receive the message list.
	/// </summary>
	private static CssItem ParseAtRule(SelectorBlock rule, ValueItemList messages)
	{
		string text = rule.Owner().GetName();
		if (text.Equals(StringResolver.GetString(-1069069623), StringComparison.OrdinalIgnoreCase))
		{
			// This branch sees charset rules that are not in first position, because both callers
			// consume a leading one before their loop starts.
			return (CssItem)CharsetRule.TryCreate(rule).GetValueOrDefault();
		}
		if (text.Equals(StringResolver.GetString(-1069134774), StringComparison.OrdinalIgnoreCase))
		{
			return CssFontFaceParser.ParseStylesheet(rule);
		}
		if (text.Equals(StringResolver.GetString(-1069068294), StringComparison.OrdinalIgnoreCase))
		{
			return DocumentLoader2.Load(rule);
		}
		if (text.Equals(StringResolver.GetString(-1069057238), StringComparison.OrdinalIgnoreCase))
		{
			return EntryLoader.LoadEntry(rule);
		}
		// The resolver key used here is also matched as a property name in ParseDeclaration, so
		// the same identifier is an at-rule in this method and a property there.
		if (string.Equals(text, StringResolver.GetString(-1069057171), StringComparison.OrdinalIgnoreCase))
		{
			return StylesheetLoader.LoadStylesheet(rule, messages);
		}
		if (string.Equals(text, StringResolver.GetString(-1069068664), StringComparison.OrdinalIgnoreCase))
		{
			return ImportResolver.ResolveImport(rule, messages);
		}
		// An unrecognised name is not fatal: a message with the rule's source span is recorded,
		// and null tells the caller to skip the rule.
		string message = string.Format(StringResolver.GetString(-1069134758), text);
		messages.Add(new NamedOwner(rule.GetSourceSpan(), message));
		return null;
	}

	/// <summary>
	/// Checks that the component block is wrapped in curly brackets, then hands it to
	/// ParseDeclarations with isPageContext set to false. As a result, the page-only property in
	/// ParseDeclaration is not recognised on this path.
	/// </summary>
	private static DeclarationCollection ParseDeclarationBlock(ValueChain block, ValueItemList messages)
	{
		if (block == null)
		{
			throw new ArgumentNullException(StringResolver.GetString(-1069134735));
		}
		DeclarationCollection declarations = new DeclarationCollection();
		// A block with no parts gives an empty collection.
		if (block.Parts().Count == 0)
		{
			return declarations;
		}
		// The block must open with '{'. A missing end (null) is tolerated, but an end that is
		// present and is not '}' is not. A block that fails this check returns an empty collection
		// and records no message.
		if (block.Start().TokenKind() != CssTokenKind.OpeningCurlyBracketToken || (block.End() != null && block.End().TokenKind() != CssTokenKind.ClosingCurlyBracketToken))
		{
			return declarations;
		}
		return ParseDeclarations(new ComponentValueReader(block), false, messages);
	}

	/// <summary>
	/// Reads declarations until the reader is exhausted. Whitespace and semicolons between
	/// declarations are skipped, each identifier starts a declaration, and any other token or
	/// nested block throws.
	/// </summary>
	internal static DeclarationCollection ParseDeclarations(ComponentValueReader reader, bool isPageContext, ValueItemList messages)
	{
		if (messages == null)
		{
			messages = ValueItemList.Empty;
		}
		DeclarationCollection declarations = new DeclarationCollection();
		while (!reader.IsAtEnd())
		{
			ComponentValue value = reader.Consume();
			// A simple block at declaration level is an error.
			if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock)
			{
				throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069134834), value.GetSimpleBlock().ToString()));
			}
			if (value.GetKind() == ComponentValue.BlockKind.PreservedToken && (value.GetToken().TokenKind() == CssTokenKind.WhitespaceToken || value.GetToken().TokenKind() == CssTokenKind.SemicolonToken))
			{
				continue;
			}
			if (value.GetKind() == ComponentValue.BlockKind.PreservedToken && value.GetToken().TokenKind() == CssTokenKind.IdentToken)
			{
				// The identifier was consumed only to see what it was. Stepping back one puts it
				// in front of the reader again, because ParseDeclaration requires the property
				// name to be the next value.
				reader.Rewind(1);
				IOptionalValue declaration = ParseDeclaration(reader, isPageContext, messages);
				// Null means the name had no colon. ParseDeclaration has already skipped to the
				// next semicolon, so the loop just moves on.
				if (declaration == null)
				{
					continue;
				}
				try
				{
					// The return value is discarded. The handler below treats an ArgumentException
					// as a clash with an entry already stored under the same property name, and
					// reads that entry back by name.
					declarations.Contains2(declaration);
					continue;
				}
				catch (ArgumentException ex)
				{
					// Two property names may repeat: their clash is swallowed and parsing
					// continues. For any other name, the error reports the name, the types and CSS
					// texts of both values, and the current count, and keeps the original
					// exception as the inner exception.
					if (declaration.PropertyName() != StringResolver.GetString(-1069133829) && declaration.PropertyName() != StringResolver.GetString(-1069133944))
					{
						throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069133924), new object[6]
						{
							declaration.PropertyName(),
							declaration.GetType().FullName,
							declaration.CssText(),
							declarations.Count,
							declarations[declaration.PropertyName()].GetType().FullName,
							declarations[declaration.PropertyName()].CssText()
						}), ex);
					}
					continue;
				}
			}
			// Any other single token where a declaration should start is rejected; the reader's
			// span text is included so the position can be found.
			if (value.GetKind() == ComponentValue.BlockKind.PreservedToken)
			{
				throw new NotSupportedException(string.Format(StringResolver.GetString(-1069134205), value.GetToken().TokenKind(), value.GetToken().ToString(), reader.GetSpan().GetText()));
			}
			// Any non-token value other than a simple block is rejected as well.
			throw new NotSupportedException(string.Format(StringResolver.GetString(-1069134301), value.GetKind(), value.ToString()));
		}
		return declarations;
	}

	/// <summary>
	/// Parses one name, colon and value declaration from the current reader position. Returns the
	/// typed value, or null when no colon follows the name.
	/// </summary>
	private static IOptionalValue ParseDeclaration(ComponentValueReader reader, bool isPageContext, ValueItemList messages)
	{
		ComponentValue nameValue = reader.Consume();
		// Precondition: the next value is an identifier. ParseDeclarations ensures this by
		// rewinding, and any other caller that breaks it gets an ArgumentException.
		if (nameValue.GetKind() != ComponentValue.BlockKind.PreservedToken || nameValue.GetToken().TokenKind() != CssTokenKind.IdentToken)
		{
			throw new ArgumentException(StringResolver.GetString(-1069137511), StringResolver.GetString(-1069137607));
		}
		// Lowercasing makes property names case-insensitive, so mixed-case and upper-case
		// spellings of a name reach the same branch.
		string text = ((IdentifierValue)nameValue.GetToken()).GetName().ToLowerInvariant();
		reader.ConsumeWhitespace();
		ComponentValue colonValue = reader.Consume();
		// When the colon is missing, input up to the next semicolon is discarded and nothing is
		// reported.
		if (colonValue == null || colonValue.GetKind() != ComponentValue.BlockKind.PreservedToken || colonValue.GetToken().TokenKind() != CssTokenKind.ColonToken)
		{
			reader.ReadUntil(CssTokenKind.SemicolonToken, true);
			return null;
		}
		reader.ConsumeWhitespace();
		// The switch picks a branch from the FNV hash of the lowercased name, and each case then
		// compares the full string. A different name with the same hash therefore breaks out to
		// the generic reader at the end. Each matched branch parses its value and then reads up to
		// the next semicolon, so tokens the parser left unread do not leak into the next
		// declaration.
		switch (FnvHashing.ComputeFnvHash(text))
		{
		case 3328355879u:
			if (text == StringResolver.GetString(-1069137610))
			{
				BackgroundColorValue? value = ColorParser.ParseKeywordOrStyle(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3977472865u:
			if (text == StringResolver.GetString(-1069137697))
			{
				BackgroundSize? value = BackgroundParser.ParseSize(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2000487999u:
			if (text == StringResolver.GetString(-1069137695))
			{
				BackgroundRepeat? value = BackgroundParser.ParseRepeat(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2361821363u:
			if (text == StringResolver.GetString(-1069137783))
			{
				BackgroundPosition value = BorderShorthandParser.ParseBorderShorthand(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2980770829u:
			if (text == StringResolver.GetString(-1069137769))
			{
				BackgroundImageValue value = BackgroundParser.ParseImage(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 525480503u:
			if (text == StringResolver.GetString(-1069137736))
			{
				BorderValue value = CssValueParser.ParseBorderProperty(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3857624035u:
			if (text == StringResolver.GetString(-1069137845))
			{
				BorderStyle value = CssValueParser.ParseBorderValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3928017457u:
			if (text == StringResolver.GetString(-1069137832))
			{
				BorderTopStyle? value = CssValueParser.ParseBorderSideStyle(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3473090444u:
			if (text == StringResolver.GetString(-1069137823))
			{
				BorderRightStyle? value = CssValueParser.ParseOutlineStyle(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1422898045u:
			if (text == StringResolver.GetString(-1069137912))
			{
				BorderBottomStyle? value = CssValueParser.ParseBorderBottomStyle(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3659658663u:
			if (text == StringResolver.GetString(-1069137898))
			{
				BorderLeftStyle? value = CssValueParser.ParseDisplay(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3309482346u:
			if (text == StringResolver.GetString(-1069137858))
			{
				BorderWidth value = CssValueParser.ParseWidthValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3860607080u:
			if (text == StringResolver.GetString(-1069136957))
			{
				BorderTopWidth? value = CssValueParser.ParseFontSize(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1103135245u:
			if (text == StringResolver.GetString(-1069136940))
			{
				BorderRightWidth? value = CssValueParser.ParseListStyle(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 805531780u:
			if (text == StringResolver.GetString(-1069136909))
			{
				BorderBottomWidth? value = CssValueParser.ParseMargin(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2679686814u:
			if (text == StringResolver.GetString(-1069136999))
			{
				BorderLeftWidth? value = CssValueParser.ParsePosition(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2649052369u:
			if (text == StringResolver.GetString(-1069136991))
			{
				BorderColor value = CssValueParser.ParseBorderColor(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3504398499u:
			if (text == StringResolver.GetString(-1069136970))
			{
				BorderTopColorValue? value = CssValueParser.ParseOutlineWidth(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2039958762u:
			if (text == StringResolver.GetString(-1069137057))
			{
				BorderRightColor? value = CssValueParser.ParseColumnRuleWidth(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2560944639u:
			if (text == StringResolver.GetString(-1069137050))
			{
				BorderColor2? value = CssValueParser.ParseTopWidth(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2930062261u:
			if (text == StringResolver.GetString(-1069137140))
			{
				BorderLeftColor? value = CssValueParser.ParseLeftWidth(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3093296413u:
			if (text == StringResolver.GetString(-1069137132))
			{
				ColumnCount? value = CssValueParser5.ParseIntegerValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 4163858138u:
			if (text == StringResolver.GetString(-1069137095))
			{
				ColumnGapValue? value = CssValueParser5.ParseNonNegativeLength(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 828675680u:
			if (text == StringResolver.GetString(-1069137208))
			{
				ColumnRuleStyleValue? value = CssValueParser5.ParseNamedValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1815864337u:
			if (text == StringResolver.GetString(-1069137200))
			{
				ColumnRuleWidth? value = CssValueParser5.ParseTypedValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1584624922u:
			if (text == StringResolver.GetString(-1069137160))
			{
				ColumnWidth? value = CssValueParser5.ParsePositiveLength(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3585981250u:
			if (text == StringResolver.GetString(-1069046483))
			{
				// This group of names is handled by the generic CssValueResolver; the type
				// argument chooses the value type it produces.
				ICssValue value = CssValueResolver.ResolveValue<Height>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2508680735u:
			if (text == StringResolver.GetString(-1069045917))
			{
				ICssValue value = CssValueResolver.ResolveValue<CssWidth>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2802900028u:
			if (text == StringResolver.GetString(-1069049735))
			{
				ICssValue value = CssValueResolver.ResolveValue<SizeValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1319594794u:
			if (text == StringResolver.GetString(-1069049737))
			{
				ICssValue value = CssValueResolver.ResolveValue<BottomEdge>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 306900080u:
			if (text == StringResolver.GetString(-1069068612))
			{
				ICssValue value = CssValueResolver.ResolveValue<LeftOffset>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2028154341u:
			if (text == StringResolver.GetString(-1069068648))
			{
				ICssValue value = CssValueResolver.ResolveValue<LengthOrKeyword>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 863171135u:
			if (text == StringResolver.GetString(-1069046498))
			{
				ICssValue value = CssValueResolver.ResolveValue<MaxHeight>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3133968552u:
			if (text == StringResolver.GetString(-1069045933))
			{
				ICssValue value = CssValueResolver.ResolveValue<MaxWidthValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3435279781u:
			if (text == StringResolver.GetString(-1069046513))
			{
				ICssValue value = CssValueResolver.ResolveValue<MinHeight>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2941675018u:
			if (text == StringResolver.GetString(-1069045949))
			{
				ICssValue value = CssValueResolver.ResolveValue<MinWidthValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3501637907u:
			if (text == StringResolver.GetString(-1069137267))
			{
				ListLabelValue value = CssValueParser2.ParseCommonValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2369214445u:
			if (text == StringResolver.GetString(-1069137259))
			{
				CounterReset value = CssValueParser2.ParseSpecialValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 629478487u:
			if (text == StringResolver.GetString(-1069137223))
			{
				// CssValueParser6.ParseValue<T> serves many keyword-style properties, with the
				// type argument choosing the value type that is returned.
				BoxSizing? value = CssValueParser6.ParseValue<BoxSizing>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1550717474u:
			if (text == StringResolver.GetString(-1069137336))
			{
				ClearValue? value = CssValueParser6.ParseValue<ClearValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1164572437u:
			if (text == StringResolver.GetString(-1069137340))
			{
				DisplayValue? value = CssValueParser6.ParseValue<DisplayValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2797886853u:
			if (text == StringResolver.GetString(-1069137322))
			{
				PrimitiveKind? value = CssValueParser6.ParseValue<PrimitiveKind>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2572986219u:
			if (text == StringResolver.GetString(-1069137310))
			{
				OverflowMode? value = CssValueParser6.ParseValue<OverflowMode>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2471448074u:
			if (text == StringResolver.GetString(-1069137293))
			{
				PositionKeyword? value = CssValueParser6.ParseValue<PositionKeyword>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2134373861u:
			if (text == StringResolver.GetString(-1069137396))
			{
				Visibility? value = CssValueParser6.ParseValue<Visibility>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2148321084u:
			if (text == StringResolver.GetString(-1069137389))
			{
				ZIndex? value = CssValueParser6.TryParseAfa(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1031692888u:
			if (text == StringResolver.GetString(-1069046454))
			{
				ColorValue? value = ColorParser.ParseKeywordOrColor(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 549768767u:
			if (text == StringResolver.GetString(-1069069137))
			{
				// This branch returns at once, without reading to the next semicolon, so where the
				// reader stops is left to CssValueParser4.ParseValue.
				return CssValueParser4.ParseValue(reader);
			}
			break;
		case 4284404126u:
			if (text == StringResolver.GetString(-1069137363))
			{
				FontSize? value = CssValueParser6.TryParseArm(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3958883620u:
			if (text == StringResolver.GetString(-1069149629))
			{
				FontStretch? value = CssValueParser6.ParseValue<FontStretch>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 252494808u:
			if (text == StringResolver.GetString(-1069149594))
			{
				FontStyle2? value = CssValueParser6.ParseValue<FontStyle2>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 219030440u:
			if (text == StringResolver.GetString(-1069149506))
			{
				FontVariant? value = CssValueParser6.ParseValue<FontVariant>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3247228931u:
			if (text == StringResolver.GetString(-1069149616))
			{
				FontWeight? value = CssValueParser6.TryParseAfk(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2425137969u:
			if (text == StringResolver.GetString(-1069137347))
			{
				LetterSpacing? value = CssValueParser6.TryParseZh(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3769371381u:
			if (text == StringResolver.GetString(-1069136448))
			{
				LineHeightValue? value = CssValueParser6.TryParseAlq(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 216893042u:
			if (text == StringResolver.GetString(-1069136426))
			{
				TabSize? value = CssValueParser7.ParseValue(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3725386895u:
			if (text == StringResolver.GetString(-1069136409))
			{
				TextRenderingValue? value = CssValueParser6.ParseValue<TextRenderingValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 787794385u:
			if (text == StringResolver.GetString(-1069136502))
			{
				WordSpacing? value = CssValueParser6.TryParseGt(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 4067849007u:
			if (text == StringResolver.GetString(-1069136481))
			{
				ListStylePosition? value = CssValueParser6.ParseValue<ListStylePosition>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3173719076u:
			if (text == StringResolver.GetString(-1069136475))
			{
				ListMarker value = KeywordValueParser.ParseKeywordValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3614522491u:
			if (text == StringResolver.GetString(-1069136561))
			{
				MarginStyle value = BoxValueParser.ParseBoxValue(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 823368261u:
			if (text == StringResolver.GetString(-1069136550))
			{
				// The four side variants share one parser and pass the side as an argument.
				CssValueBase2 value = BoxValueParser.ParseSideValue(reader, Side.Top, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1177978080u:
			if (text == StringResolver.GetString(-1069136535))
			{
				CssValueBase2 value = BoxValueParser.ParseSideValue(reader, Side.Right, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2416839281u:
			if (text == StringResolver.GetString(-1069136514))
			{
				CssValueBase2 value = BoxValueParser.ParseSideValue(reader, Side.Bottom, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1306599407u:
			if (text == StringResolver.GetString(-1069136638))
			{
				CssValueBase2 value = BoxValueParser.ParseSideValue(reader, Side.Left, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2157316278u:
			if (text == StringResolver.GetString(-1069136624))
			{
				PaddingValue value = BorderValueParser.ParseBorderSide(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1466694928u:
			if (text == StringResolver.GetString(-1069138862))
			{
				// These four cases share BorderValueParser.ParseSideValue and pass the lowercased
				// name itself, so that parser can tell them apart.
				BorderStyleValue value = BorderValueParser.ParseSideValue(reader, text);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3391345689u:
			if (text == StringResolver.GetString(-1069138848))
			{
				BorderStyleValue value = BorderValueParser.ParseSideValue(reader, text);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3975754638u:
			if (text == StringResolver.GetString(-1069138828))
			{
				BorderStyleValue value = BorderValueParser.ParseSideValue(reader, text);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2876783500u:
			if (text == StringResolver.GetString(-1069138913))
			{
				BorderStyleValue value = BorderValueParser.ParseSideValue(reader, text);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 932645411u:
			if (text == StringResolver.GetString(-1069136606))
			{
				PageBreakAfter? value = CssValueParser6.ParseValue<PageBreakAfter>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3027848916u:
			if (text == StringResolver.GetString(-1069136693))
			{
				PageBreakBefore? value = CssValueParser6.ParseValue<PageBreakBefore>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2170419830u:
			// This uses the same resolver key as an at-rule name in ParseAtRule; as a property,
			// the name goes to CssValueParser9.
			if (text == StringResolver.GetString(-1069057171))
			{
				PageValue? value = CssValueParser9.ParseValue(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3823062945u:
			if (text == StringResolver.GetString(-1069136685))
			{
				TextDecorationColorValue? value = BorderParser.ParseColor(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1021466580u:
			if (text == StringResolver.GetString(-1069136641))
			{
				TextDecorationLine? value = BorderParser.ParseWidth(reader, true);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2938760115u:
			if (text == StringResolver.GetString(-1069136764))
			{
				TextDecorationStyle? value = BorderParser.ParseStyle(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2041122471u:
			if (text == StringResolver.GetString(-1069136736))
			{
				TextDecoration value = BorderParser.ParseBorder(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2703595299u:
			if (text == StringResolver.GetString(-1069136822))
			{
				AnchorValue? value = BorderParser2.ParseBorder(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 4130385793u:
			if (text == StringResolver.GetString(-1069136808))
			{
				BorderCollapse? value = CssValueParser6.ParseValue<BorderCollapse>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3146254473u:
			if (text == StringResolver.GetString(-1069136798))
			{
				BoxShadow value = CssValueParser8.ParseValueList(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1052057779u:
			if (text == StringResolver.GetString(-1069136783))
			{
				CaptionSide? value = CssValueParser6.ParseValue<CaptionSide>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2609926593u:
			if (text == StringResolver.GetString(-1069136890))
			{
				ClipPath value = CssValueParser3.ParseClipPath(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2428421058u:
			if (text == StringResolver.GetString(-1069074400))
			{
				ContentValue2 value = CssValueParser6.ParseValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2273401398u:
			if (text == StringResolver.GetString(-1069136874))
			{
				Hyphens? value = CssValueParser6.ParseValue<Hyphens>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 124421828u:
			if (text == StringResolver.GetString(-1069136864))
			{
				PointerEvents? value = CssValueParser6.ParseValue<PointerEvents>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 127652482u:
			if (text == StringResolver.GetString(-1069135925))
			{
				TextAlign? value = CssValueParser6.ParseValue<TextAlign>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 99919169u:
			if (text == StringResolver.GetString(-1069135910))
			{
				TextAlignLast? value = CssValueParser6.ParseValue<TextAlignLast>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 883380135u:
			if (text == StringResolver.GetString(-1069135892))
			{
				TextIndent? value = CssValueParser6.TryParseLengthValue(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2789833231u:
			if (text == StringResolver.GetString(-1069135886))
			{
				TextTransform? value = CssValueParser6.ParseValue<TextTransform>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 3786248987u:
			if (text == StringResolver.GetString(-1069082601))
			{
				TransformValue value = TransformParser.ParseValue(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 742030163u:
			if (text == StringResolver.GetString(-1069135995))
			{
				VerticalAlignValue? value = CssValueParser6.ParseValue<VerticalAlignValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 2502958641u:
			if (text == StringResolver.GetString(-1069135960))
			{
				WhiteSpace? value = CssValueParser6.ParseValue<WhiteSpace>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 205959108u:
			if (text == StringResolver.GetString(-1069135938))
			{
				WordWrapValue? value = CssValueParser6.ParseValue<WordWrapValue>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 1449133453u:
			if (text == StringResolver.GetString(-1069136050))
			{
				WritingMode? value = CssValueParser6.ParseValue<WritingMode>(reader);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		case 597743964u:
			// This property is recognised only when isPageContext is true. Otherwise the case
			// breaks, and the name goes to the generic reader like any unknown property.
			if (text == StringResolver.GetString(-1069057571) && isPageContext)
			{
				PageRule2.PageSize? value = PositionParser.ParsePosition(reader, messages);
				reader.ReadUntil(CssTokenKind.SemicolonToken, true);
				return value;
			}
			break;
		}
		// Fallback for unknown names, hash collisions and the page-only property outside a page
		// context. The generic reader receives the lowercased name and the reader positioned after
		// the colon and any whitespace.
		return CssValueParser6.ReadPrioritizedDeclaration(reader, text);
	}

	/// <summary>
	/// Reads one component value and maps it to a CssPropertyValue. Numeric tokens give a length,
	/// identifiers give one of three keyword kinds or plain text, a '!' marker gives Important, and
	/// a semicolon or non-token value gives null.
	/// </summary>
	internal static CssPropertyValue ParsePropertyValue(ComponentValueReader reader)
	{
		if (reader == null)
		{
			throw new ArgumentNullException(StringResolver.GetString(-1069136045));
		}
		// A null from Consume means nothing is left to read; that is an error here rather than a
		// null result.
		ComponentValue value = reader.Consume() ?? throw new InvalidOperationException(StringResolver.GetString(-1069136024));
		if (value.GetKind() != ComponentValue.BlockKind.PreservedToken)
		{
			return null;
		}
		Token token = value.GetToken();
		switch (token.TokenKind())
		{
		case CssTokenKind.NumberToken:
		case CssTokenKind.PercentageToken:
		case CssTokenKind.DimensionToken:
		{
			// Number, percentage and dimension tokens are converted through CssValue.ToLength with
			// a null second argument. When no length comes back, null is returned instead of an
			// error.
			Length? length = CssValue.ToLength((CssValue)token, null);
			if (!length.HasValue)
			{
				return null;
			}
			return new CssPropertyValue(length.Value);
		}
		case CssTokenKind.IdentToken:
		{
			// Three reserved keywords are matched case-insensitively. Any other identifier is kept
			// as its original text, without lowercasing.
			string text = ((IdentifierValue)token).GetName();
			if (text.Equals(StringResolver.GetString(-1069031508), StringComparison.OrdinalIgnoreCase))
			{
				return new CssPropertyValue(CssPropertyValue.ValueKind.InitialValue);
			}
			if (text.Equals(StringResolver.GetString(-1069031580), StringComparison.OrdinalIgnoreCase))
			{
				return new CssPropertyValue(CssPropertyValue.ValueKind.UseFallbackValue);
			}
			if (text.Equals(StringResolver.GetString(-1069031620), StringComparison.OrdinalIgnoreCase))
			{
				return new CssPropertyValue(CssPropertyValue.ValueKind.UnsetValue);
			}
			return new CssPropertyValue(text);
		}
		case CssTokenKind.DelimToken:
		{
			DelimiterToken delimiter = (DelimiterToken)token;
			// Only '!' is accepted as a delimiter. It may be followed by one whitespace token and
			// then an identifier, or by the identifier directly; both sequences reach the same
			// keyword check.
			if (delimiter.GetChar() == '!')
			{
				ComponentValue next = reader.Consume() ?? throw new NotSupportedException(StringResolver.GetString(-1069136175));
				if (next.GetKind() != ComponentValue.BlockKind.PreservedToken)
				{
					throw new NotSupportedException(string.Format(StringResolver.GetString(-1069136202), next.GetKind()));
				}
				// After a whitespace token an identifier must follow; a missing value, a non-token
				// or a non-identifier each throw with their own message.
				if (next.GetToken().TokenKind() == CssTokenKind.WhitespaceToken)
				{
					ComponentValue keyword = reader.Consume() ?? throw new NotSupportedException(StringResolver.GetString(-1069136330));
					if (keyword.GetKind() != ComponentValue.BlockKind.PreservedToken)
					{
						throw new NotSupportedException(string.Format(StringResolver.GetString(-1069123253), keyword.GetKind()));
					}
					if (keyword.GetToken().TokenKind() != CssTokenKind.IdentToken)
					{
						throw new NotSupportedException(string.Format(StringResolver.GetString(-1069123349), keyword.GetToken().TokenKind()));
					}
					string text2 = ((IdentifierValue)keyword.GetToken()).GetName();
					// This keyword comparison is ordinal and case-sensitive, unlike the identifier
					// checks above, so a spelling with different case throws.
					if (string.Equals(StringResolver.GetString(-1069149884), text2, StringComparison.Ordinal))
					{
						return new CssPropertyValue(CssPropertyValue.ValueKind.Important);
					}
					throw new NotSupportedException(string.Format(StringResolver.GetString(-1069123578), text2));
				}
				if (next.GetToken().TokenKind() == CssTokenKind.IdentToken)
				{
					string text3 = ((IdentifierValue)next.GetToken()).GetName();
					if (string.Equals(StringResolver.GetString(-1069149884), text3, StringComparison.Ordinal))
					{
						return new CssPropertyValue(CssPropertyValue.ValueKind.Important);
					}
					throw new NotSupportedException(string.Format(StringResolver.GetString(-1069122721), text3));
				}
				throw new NotSupportedException(string.Format(StringResolver.GetString(-1069122931), next.GetToken().TokenKind()));
			}
			// Any delimiter character other than '!' throws.
			throw new NotSupportedException(string.Format(StringResolver.GetString(-1069123033), delimiter.GetChar()));
		}
		// A semicolon ends the value, so it gives null rather than an error; any other token kind
		// throws.
		case CssTokenKind.SemicolonToken:
			return null;
		default:
			throw new NotSupportedException(string.Format(StringResolver.GetString(-1069122073), token.TokenKind(), token.ToString()));
		}
	}

	/// <summary>
	/// Reparses a nested component block as a list of rules and attaches each one to parent: it is
	/// linked back through SetNext and appended to the parent's children. Descriptor items are not
	/// attached; they are reported as messages instead.
	/// </summary>
	internal static void ParseRulesInto(ValueChain block, CompositeNode parent, ValueItemList messages)
	{
		if (messages == null)
		{
			messages = ValueItemList.Empty;
		}
		// Runs three steps: a reader over the block, CssParser2 producing nodes, and ParseRules
		// turning those nodes into elements. ParseRules throws an ArgumentException when
		// CollectionHelpers.IsEmpty reports the node list empty.
		foreach (Element2 item in ParseRules(CssParser2.ParseStylesheet(new ComponentValueReader(block)), messages))
		{
			// StyleBlock is tested first, so a style block takes this branch even if it would also
			// match a later check.
			if (item is StyleBlock styleBlock)
			{
				styleBlock.SetNext(parent);
				parent.Children().Add(styleBlock);
				continue;
			}
			if (item is IVisitable visitable)
			{
				visitable.SetNext(parent);
				parent.Children().Add((Element2)visitable);
				continue;
			}
			if (item is IDescriptor descriptor)
			{
				// The descriptor's keyword and the parent's keyword are each passed twice to the
				// format. The recorded message has no source span.
				string text = string.Format(StringResolver.GetString(-1069122118), ((CssItem)descriptor).AtRuleKeyword(), ((CssItem)descriptor).AtRuleKeyword(), parent.AtRuleKeyword(), parent.AtRuleKeyword());
				messages.Add(new NamedOwner(null, text));
				continue;
			}
			// A null entry reaches this point because null fails every pattern match above.
			if (item == null)
			{
				throw new NullReferenceException(StringResolver.GetString(-1069122358));
			}
			// Any other element type is an error.
			throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069122420), item.GetType().FullName));
		}
	}
}
