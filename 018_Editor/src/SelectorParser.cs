/*
 * Parses CSS selector text into a selector group. The text is normalized, tokenized and grouped
 * into component values, then walked once by a small state machine. Its state is the compound
 * being built from simple selectors, the sequence of compounds joined by combinators, and the
 * pending combinator. Whitespace, '>', '+' and '~' close the current compound into the sequence,
 * and a comma closes the sequence into the group. Attribute blocks and pseudo selectors go to
 * their own helpers, which add problems to the shared error list, and most failures return null
 * rather than throw.
 */
using System;
using System.Collections.Generic;

internal static class SelectorParser
{
	/// <summary>
	/// Blank input returns null without tokenizing. Component values that parse to null are
	/// dropped, and errors collected in ValueItemList.Empty are not returned to the caller.
	/// </summary>
	internal static SelectorGroup Parse(string text)
	{
		if (StringHelpers.IsBlank(text))
		{
			return null;
		}
		TokenReader reader = CssTokenizer.Tokenize(TextNormalizer.NormalizeText(text));
		List<ComponentValue> list = new List<ComponentValue>();
		while (!reader.AtEnd())
		{
			ComponentValue value = CssParser2.ParseComponentValue(reader);
			if (value != null)
			{
				list.Add(value);
			}
		}
		return SelectorParser.ParseTokens(list, ValueItemList.Empty);
	}

	/// <summary>
	/// Example with "a.b &gt; c, d": 'a' and '.b' form compound [a, b], the whitespace moves it
	/// into a new sequence, and '&gt;' switches the pending combinator to child. Then 'c' starts a
	/// new compound, the comma appends it to the sequence with the child link and creates the
	/// group, and 'd' is prepended to that group at the end.
	/// </summary>
	internal static SelectorGroup ParseTokens(List<ComponentValue> values, ValueItemList errors)
	{
		// A null error list is replaced so that every later Add call here and in the helpers has a
		// target.
		if (errors == null)
		{
			errors = ValueItemList.Empty;
		}
		// An empty token list is reported as an error and yields null.
		if (CollectionHelpers.IsEmpty<ComponentValue>(values))
		{
			errors.Add(new NamedOwner(null, StringResolver.Resolve(-1069116979)));
			return null;
		}
		SelectorGroup result = null;
		ValueList2 compound = null;
		TermSequence sequence = null;
		Combinator combinator = Combinator.Descendant;
		ComponentValueReader reader = new ComponentValueReader(values);
		while (!reader.IsAtEnd())
		{
			ComponentValue value = reader.Consume();
			// Function blocks are rejected at this level. Pseudo functions are consumed by
			// ParsePseudoSelector right after their colon, so they never reach this check.
			if (value.GetKind() == ComponentValue.BlockKind.FunctionBlock)
			{
				errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069116957), value.GetFunctionBlock().ToString())));
				return null;
			}
			if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock)
			{
				// Only square-bracket blocks are attribute selectors. Any other block is reported
				// with its start and end token kinds and text.
				if (value.GetSimpleBlock().Start().TokenKind() != CssTokenKind.OpeningSquareBracketToken || value.GetSimpleBlock().End().TokenKind() != CssTokenKind.ClosingSquareBracketToken)
				{
					errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069117099), new object[]
					{
						value.GetSimpleBlock().Start().TokenKind().ToString(),
						value.GetSimpleBlock().Start().ToString(),
						value.GetSimpleBlock().End().TokenKind().ToString(),
						value.GetSimpleBlock().End().ToString(),
						value.GetSimpleBlock().ToString()
					})));
					return null;
				}
				AttributeSelector2 attributeSelector = SelectorParser.ParseAttributeSelector(value.GetSimpleBlock(), errors);
				if (attributeSelector == null)
				{
					return null;
				}
				SelectorParser.AddToCompound(ref compound, attributeSelector);
			}
			else
			{
				Token token = value.GetToken();
				// Whitespace acts as a descendant combinator only between compounds. Leading
				// whitespace is skipped, whitespace after a compound moves it into the sequence
				// using the pending combinator and then resets that combinator, and whitespace
				// with no compound pending changes nothing. All four cases continue, so whitespace
				// never reaches the delimiter checks.
				if (token.TokenKind() == CssTokenKind.WhitespaceToken)
				{
					if (sequence == null && compound == null)
					{
						continue;
					}
					if (sequence == null && compound != null)
					{
						combinator = Combinator.Descendant;
						sequence = new TermSequence(compound);
						compound = null;
						continue;
					}
					if (sequence != null && compound != null)
					{
						sequence.Append(combinator, compound);
						combinator = Combinator.Descendant;
						compound = null;
						continue;
					}
					if (sequence != null && compound == null)
					{
						continue;
					}
				}
				DelimiterToken delimiter;
				if ((delimiter = (token as DelimiterToken)) != null)
				{
					// The '.' must be followed directly by an identifier. A trailing '.' is
					// reported, while any other following value returns null with no error added.
					if (delimiter.GetChar() == '.')
					{
						if (reader.IsAtEnd())
						{
							errors.Add(new NamedOwner(delimiter.TokenKind(), StringResolver.Resolve(-1069117260)));
							return null;
						}
						ComponentValue next = reader.Consume();
						if (next.GetKind() != ComponentValue.BlockKind.PreservedToken)
						{
							return null;
						}
						if (next.GetToken().TokenKind() != CssTokenKind.IdentifierToken)
						{
							return null;
						}
						IdSelector idSelector = new IdSelector(((IdentifierValue)next.GetToken()).GetName());
						SelectorParser.AddToCompound(ref compound, idSelector);
						continue;
					}
					if (delimiter.GetChar() == '*')
					{
						// '*' adds a default NoneValue to the compound.
						NoneValue noneValue = default(NoneValue);
						SelectorParser.AddToCompound(ref compound, noneValue);
						continue;
					}
					// Following whitespace is consumed so it is not read as another combinator,
					// and a leading '>' returns null. If earlier whitespace already moved the
					// compound into the sequence, only the pending combinator changes, so "a>b"
					// and "a > b" both end with a child link.
					if (delimiter.GetChar() == '>')
					{
						reader.ConsumeWhitespace();
						if (sequence == null && compound == null)
						{
							return null;
						}
						if (sequence == null && compound != null)
						{
							combinator = Combinator.Child;
							sequence = new TermSequence(compound);
							compound = null;
							continue;
						}
						if (sequence != null && compound != null)
						{
							sequence.Append(combinator, compound);
							combinator = Combinator.Child;
							compound = null;
							continue;
						}
						if (sequence != null && compound == null)
						{
							combinator = Combinator.Child;
						}
						continue;
					}
					// Same handling as '>', using the adjacent sibling combinator.
					if (delimiter.GetChar() == '+')
					{
						reader.ConsumeWhitespace();
						if (sequence == null && compound == null)
						{
							return null;
						}
						if (sequence == null && compound != null)
						{
							combinator = Combinator.AdjacentSibling;
							sequence = new TermSequence(compound);
							compound = null;
							continue;
						}
						if (sequence != null && compound != null)
						{
							sequence.Append(combinator, compound);
							combinator = Combinator.AdjacentSibling;
							compound = null;
							continue;
						}
						if (sequence != null && compound == null)
						{
							combinator = Combinator.AdjacentSibling;
						}
						continue;
					}
					// Same handling as '>', using the general sibling combinator.
					if (delimiter.GetChar() == '~')
					{
						reader.ConsumeWhitespace();
						if (sequence == null && compound == null)
						{
							return null;
						}
						if (sequence == null && compound != null)
						{
							combinator = Combinator.GeneralSibling;
							sequence = new TermSequence(compound);
							compound = null;
							continue;
						}
						if (sequence != null && compound != null)
						{
							sequence.Append(combinator, compound);
							combinator = Combinator.GeneralSibling;
							compound = null;
							continue;
						}
						if (sequence != null && compound == null)
						{
							combinator = Combinator.GeneralSibling;
						}
						continue;
					}
					// A '#' delimiter at the end of input is reported. Every other delimiter,
					// including '#' followed by more input, throws NotImplementedException.
					if (delimiter.GetChar() == '#' && reader.IsAtEnd())
					{
						errors.Add(new NamedOwner(delimiter.TokenKind(), StringResolver.Resolve(-1069117385)));
						return null;
					}
					throw new NotImplementedException(StringResolver.Resolve(-1069116490) + delimiter.GetChar().ToString() + StringResolver.Resolve(-1069116561));
				}
				HashTokenNode hash;
				IdentifierValue identifierValue;
				// A hash token becomes an Identifier and a bare identifier becomes a LiteralValue,
				// both added to the compound. Token kinds matched by none of these branches are
				// skipped without an error.
				if ((hash = (token as HashTokenNode)) != null)
				{
					Identifier identifier = new Identifier(hash.GetName());
					SelectorParser.AddToCompound(ref compound, identifier);
				}
				else if ((identifierValue = (token as IdentifierValue)) != null)
				{
					LiteralValue literal = new LiteralValue(identifierValue.GetName());
					SelectorParser.AddToCompound(ref compound, literal);
				}
				else if (token.TokenKind() == CssTokenKind.ColonToken)
				{
					// An IdentifierBase result joins the compound's simple selectors. Any other
					// result is unboxed as KeywordChoice and stored as the compound's tail, and an
					// empty compound is created first if none is pending.
					ISelector selector = SelectorParser.ParsePseudoSelector(reader, errors);
					if (selector == null)
					{
						return null;
					}
					IdentifierBase identifierBase;
					if ((identifierBase = (selector as IdentifierBase)) != null)
					{
						SelectorParser.AddToCompound(ref compound, identifierBase);
					}
					else
					{
						if (compound == null)
						{
							compound = new ValueList2();
						}
						compound.SetTail(new KeywordChoice?((KeywordChoice)selector));
					}
				}
				else if (token.TokenKind() == CssTokenKind.CommaToken)
				{
					// A comma closes the current selector into the group and skips the whitespace
					// after it. It also resets all three state variables so the next selector
					// starts fresh.
					result = SelectorParser.AppendGroup(result, sequence, compound, combinator);
					reader.ConsumeWhitespace();
					sequence = null;
					compound = null;
					combinator = Combinator.Descendant;
				}
			}
		}
		// End of input flushes the last selector the same way a comma does. If that final selector
		// is empty, the group built so far is returned, or null if there is none.
		return SelectorParser.AppendGroup(result, sequence, compound, combinator);
	}

	/// <summary>
	/// Appends the pending compound to the sequence with the pending combinator, then either starts
	/// a new group or prepends to the existing one. A lone sequence goes through
	/// SelectorGroup.Convert, and a lone compound is wrapped in a new TermSequence when starting a
	/// group but passed straight to Prepend otherwise. The four null and non-null combinations are
	/// all handled, so the throws are not reached.
	/// </summary>
	private static SelectorGroup AppendGroup(SelectorGroup group, TermSequence sequence, ValueList2 compound, Combinator combinator)
	{
		if (group == null)
		{
			if (compound == null && sequence == null)
			{
				return null;
			}
			if (compound == null && sequence != null)
			{
				return SelectorGroup.Convert(sequence);
			}
			if (compound != null && sequence == null)
			{
				return new SelectorGroup(new TermSequence(compound));
			}
			if (compound != null && sequence != null)
			{
				sequence.Append(combinator, compound);
				return new SelectorGroup(sequence);
			}
			throw new System.Exception(StringResolver.Resolve(-1069116557));
		}
		else
		{
			if (compound == null && sequence == null)
			{
				return group;
			}
			if (compound == null && sequence != null)
			{
				group.Prepend(sequence);
				return group;
			}
			if (compound != null && sequence == null)
			{
				group.Prepend(compound);
				return group;
			}
			if (compound != null && sequence != null)
			{
				sequence.Append(combinator, compound);
				group.Prepend(sequence);
				return group;
			}
			throw new System.Exception(StringResolver.Resolve(-1069116557));
		}
	}

	/// <summary>
	/// The compound is created lazily for its first simple selector, so null means nothing has been
	/// read since the last combinator or comma. The ref parameter writes the new list back to the
	/// caller.
	/// </summary>
	private static void AddToCompound(ref ValueList2 compound, IAttributeSelector selector)
	{
		if (compound == null)
		{
			compound = new ValueList2(selector);
			return;
		}
		compound.Add(selector);
	}

	/// <summary>
	/// Walks the tokens inside the brackets. The first identifier is the attribute name, a later
	/// identifier or a string is the value, and a match token sets the kind, which stays
	/// AttributeNameIsSet if none appears. For [lang|=en] the result is name "lang", value "en" and
	/// kind ValueIsOrPrefix, and for [href] the value stays null. Whitespace is skipped, while
	/// non-token values, delimiters other than '=' and other token kinds are reported and return
	/// null.
	/// </summary>
	private static AttributeSelector2 ParseAttributeSelector(ValueChain block, ValueItemList errors)
	{
		string name = null;
		string text = null;
		AttributeSelectorKind kind = AttributeSelectorKind.AttributeNameIsSet;
		ComponentValueReader reader = new ComponentValueReader(block);
		while (!reader.IsAtEnd())
		{
			ComponentValue value = reader.Consume();
			if (value.GetKind() != ComponentValue.BlockKind.PreservedToken)
			{
				errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069116624), value.GetKind())));
				return null;
			}
			Token token = value.GetToken();
			if (token.TokenKind() == CssTokenKind.IdentifierToken)
			{
				string identifier = ((IdentifierValue)token).GetName();
				if (name == null)
				{
					name = identifier;
				}
				else
				{
					text = identifier;
				}
			}
			else if (token.TokenKind() == CssTokenKind.StringToken)
			{
				text = ((QuotedStringToken)token).GetName();
			}
			else if (token is DelimiterToken)
			{
				DelimiterToken delimiter = (DelimiterToken)token;
				if (delimiter.GetChar() == '=')
				{
					kind = AttributeSelectorKind.AttributeAndValue;
				}
				else
				{
					errors.Add(new NamedOwner(delimiter.TokenKind(), string.Format(StringResolver.Resolve(-1069116742), delimiter.GetChar(), block.ToString())));
					return null;
				}
			}
			else if (token.TokenKind() == CssTokenKind.IncludeMatchToken)
			{
				kind = AttributeSelectorKind.OneValueInList;
			}
			else if (token.TokenKind() == CssTokenKind.PrefixMatchToken)
			{
				kind = AttributeSelectorKind.ValueStart;
			}
			else if (token.TokenKind() == CssTokenKind.DashMatchToken)
			{
				kind = AttributeSelectorKind.ValueIsOrPrefix;
			}
			else if (token.TokenKind() == CssTokenKind.SubstringMatchToken)
			{
				kind = AttributeSelectorKind.ValueSubstring;
			}
			else if (token.TokenKind() == CssTokenKind.SuffixMatchToken)
			{
				kind = AttributeSelectorKind.ValueEnd;
			}
			else
			{
				if (token.TokenKind() != CssTokenKind.WhitespaceToken)
				{
					errors.Add(new NamedOwner(token.TokenKind(), string.Format(StringResolver.Resolve(-1069116908), token.TokenKind(), block.ToString())));
					return null;
				}
			}
		}
		return new AttributeSelector2(name, text, kind);
	}

	/// <summary>
	/// Must be called right after a colon was consumed; it checks the reader's previous value and
	/// throws otherwise. A second colon leads to KeywordChoice parsing. A plain identifier is tried
	/// as a pseudo class, then as a KeywordChoice, and is otherwise kept as Identifier2. A function
	/// is parsed by KeywordValue3 when that class recognizes its name, and is otherwise kept whole
	/// as Identifier2 text.
	/// </summary>
	private static ISelector ParsePseudoSelector(ComponentValueReader reader, ValueItemList errors)
	{
		if (reader.Previous().GetToken().TokenKind() != CssTokenKind.ColonToken)
		{
			throw new ArgumentException(StringResolver.Resolve(-1069116018), StringResolver.Resolve(-1069116093));
		}
		if (reader.IsAtEnd())
		{
			errors.Add(new NamedOwner(reader.Previous().GetToken().TokenKind(), StringResolver.Resolve(-1069116072)));
			return null;
		}
		ComponentValue value = reader.Consume();
		if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock)
		{
			errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069116186), value.ToString())));
			return null;
		}
		if (value.GetKind() != ComponentValue.BlockKind.FunctionBlock)
		{
			if (value.GetToken().TokenKind() == CssTokenKind.ColonToken)
			{
				if (reader.IsAtEnd())
				{
					errors.Add(new NamedOwner(value.GetToken().TokenKind(), StringResolver.Resolve(-1069115506)));
					return null;
				}
				ComponentValue next = reader.Consume();
				if (next.GetKind() != ComponentValue.BlockKind.PreservedToken)
				{
					errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069115630), next.GetKind().ToString(), next.ToString())));
					return null;
				}
				if (next.GetToken().TokenKind() != CssTokenKind.IdentifierToken)
				{
					errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069115753), next.GetToken().TokenKind().ToString(), next.GetToken().ToString())));
					return null;
				}
				// If KeywordChoice.Parse finds no match, the empty nullable boxes to null, and the
				// caller returns null with no error added here.
				return KeywordChoice.Parse(((IdentifierValue)next.GetToken()).GetName());
			}
			else
			{
				if (value.GetToken().TokenKind() != CssTokenKind.IdentifierToken)
				{
					errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069115852), value.GetToken().TokenKind().ToString(), value.GetToken().ToString())));
					return null;
				}
				string name = ((IdentifierValue)value.GetToken()).GetName();
				PseudoClassSelector pseudoClass = PseudoClassSelector.Parse(name);
				if (pseudoClass != null)
				{
					return pseudoClass;
				}
				KeywordChoice? keyword = KeywordChoice.Parse(name);
				if (keyword != null)
				{
					return keyword.Value;
				}
				return new Identifier2(name);
			}
		}
		else
		{
			string text = value.GetFunctionBlock().GetNameToken().GetName();
			if (KeywordValue3.IsKeyword(text))
			{
				// The function's arguments must parse to a level. If they do not, an error naming
				// the function is added on top of whatever TokenSequenceParser reported.
				ReleaseLevel? level = TokenSequenceParser.ParseTokens(value.GetFunctionBlock().GetArguments(), errors);
				if (level == null)
				{
					errors.Add(new NamedOwner(value.GetFunctionBlock().GetSpan(), string.Format(StringResolver.Resolve(-1069116312), text, value.GetFunctionBlock().ToString())));
					return null;
				}
				return KeywordValue3.Parse(text, level.Value);
			}
			else
			{
				return new Identifier2(value.GetFunctionBlock().ToString());
			}
		}
	}
}
